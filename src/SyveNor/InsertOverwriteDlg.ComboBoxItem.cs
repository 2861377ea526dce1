/*
 * Wraps an overwrite mode so it can sit in a combo box. The box shows the text from ToString, and
 * callers read Method back from the selected item.
 */
namespace SyveNor
{
    internal class ComboBoxItem
    {
        private HexViewer.OverWriteModes m_Method;
        public HexViewer.OverWriteModes Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }
        public ComboBoxItem(HexViewer.OverWriteModes mode)
        {
            m_Method = mode;
        }
        /// <summary>
        /// Each of the four known modes maps to a translation key with the dialog's
        /// "&lt;!--InsOvrDlg--&gt;" prefix. Any other value shows the untranslated "Unknown".
        /// </summary>
        public override string ToString()
        {
            switch (m_Method)
            {
                case HexViewer.OverWriteModes.AND:
                    return Common_Globalization.CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->AND");
                case HexViewer.OverWriteModes.Replace:
                    return Common_Globalization.CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->Replace");
                case HexViewer.OverWriteModes.OR:
                    return Common_Globalization.CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->OR");
                case HexViewer.OverWriteModes.XOR:
                    return Common_Globalization.CommonGlobalization.Instance.Translate("<!--InsOvrDlg-->XOR");
                default:
                    return "Unknown";
            }
        }
    }
}
