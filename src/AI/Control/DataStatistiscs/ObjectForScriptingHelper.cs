/*
 * Exposes a COM-visible object that shows each command string it receives in a message box.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace AI.Control.DataStatistiscs
{
    /// <summary>
    /// ComVisible(true) makes the public HtmlCmd method reachable from COM callers.
    /// </summary>
    [ComVisible(true)]
    public class ObjectForScriptingHelper
    {
        UserControl mainWindow = null;

        public ObjectForScriptingHelper(UserControl main)
        {
            mainWindow = main;
        }
        public void HtmlCmd(string cmd)

        {

            MessageBox.Show(cmd);

        }
    }
}
