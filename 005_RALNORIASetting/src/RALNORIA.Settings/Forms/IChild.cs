/*
 * Members every settings form exposes: its window, a title, and two-way copying between form and
 * Config.
 */
using System.Windows.Forms;

using RALNORIA.Base.Modbus.Config;

namespace RALNORIA.Settings.Forms
{
    public interface IChild
    {
        Form Form { get; }

        string Title { get; }

        bool UpdateFormFromConfig(Config config);

        bool UpdateConfigFromForm(Config config);
    }
}
