using System;
using System.Windows.Forms;



namespace Wit.Window.Controls
{
    /// <summary>
    /// 消息框
    /// </summary>
    public class MsgBox
    {
        /// <summary>
        /// 显示错误
        /// </summary>
        /// <param name="ex"></param>
        public static void ShowErrorDialog(Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
