using System.Windows.Forms;

namespace Weltador.Application.Prjmsp.Globals
{
    public static class Customizations
    {
        /// <summary>
        /// Set by WM_NCLBUTTONDOWN and cleared by WM_NCMOUSEMOVE; kept between messages so the
        /// moving messages that follow a button-down see it.
        /// </summary>
        private static bool isLMouseDown;

        /// <summary>
        /// Runs for every message a form passes to DefWndProc. While the button is down the form
        /// fades on moving; otherwise any message restores full opacity.
        /// </summary>
        public static void DefaultWindowProcedureCommon(this Form form, Message windowMessage)
        {
            if (form != null)
            {
                if (windowMessage.Msg == Const.OpacityConst.WM_NCLBUTTONDOWN)
                {
                    isLMouseDown = true;
                }
                else if (windowMessage.Msg == Const.OpacityConst.WM_NCMOUSEMOVE)
                {
                    isLMouseDown = false;
                }
                if (isLMouseDown && windowMessage.Msg == Const.OpacityConst.WM_MOVING)
                {
                    // Opacity is only written when it differs, since this runs on every message.
                    if (form.Opacity != Const.OpacityConst.OPACITY_MIN)
                    {
                        form.Opacity = Const.OpacityConst.OPACITY_MIN;
                    }
                }
                else if (!isLMouseDown)
                {
                    if (form.Opacity != 1.0)
                    {
                        form.Opacity = 1.0;
                    }
                }
            }
        }
    }
}
