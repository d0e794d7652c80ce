// Stand-ins for the Bunifu UI controls (Bunifu.Framework.UI, BunifuAnimatorNS), which no registry
// serves. No animation is rebuilt: a transition shows its control at once.
using System.ComponentModel;
using System.Windows.Forms;

namespace Bunifu.Framework.UI
{
    /// <summary>
    /// A picture button that shows its image scaled to the button.
    /// </summary>
    public class BunifuImageButton : PictureBox
    {
        public BunifuImageButton()
        {
            SizeMode = PictureBoxSizeMode.StretchImage;
        }
    }
}

namespace BunifuAnimatorNS
{
    public class Animation
    {
        public static Animation Mosaic { get; } = new Animation();
    }

    public class BunifuTransition : Component
    {
        public void ShowSync(Control control, bool parallel, Animation animation)
        {
            control.Visible = true;
        }
    }
}
