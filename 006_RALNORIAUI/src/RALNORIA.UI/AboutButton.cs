using System.Windows.Forms;

namespace RALNORIA.UI
{
    /// <summary>
    /// Button that shows only the centred about image and has no text.
    /// </summary>
    public class AboutButton : Button
    {
        public AboutButton()
        {
            BackgroundImage = Properties.Resources.about;
            BackgroundImageLayout = ImageLayout.Center;
        }
    }
}
