/*
 * Exposes a form that can be validated, reports changes through an event, and saves its state.
 */
using System;
using System.Windows.Forms;

namespace RALNORIA.UI
{
    public interface IExtraConnectionConfig
    {
        Form Form { get; }

        bool IsValidate();
        
        event EventHandler<EventArgs> FormChanged;

        void SaveState();
    }
}
