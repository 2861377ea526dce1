namespace Common_Globalization
{
    /// <summary>
    /// Translation of user interface texts. A text may start with a context tag such as
    /// "&lt;!--GoTo--&gt;", which is not shown.
    /// </summary>
    public class CommonGlobalization
    {
        private static readonly CommonGlobalization m_Instance = new CommonGlobalization();

        public static CommonGlobalization Instance
        {
            get { return m_Instance; }
        }

        public string Translate(string text)
        {
            if (text != null && text.StartsWith("<!--"))
            {
                int end = text.IndexOf("-->");
                if (end >= 0)
                {
                    return text.Substring(end + 3);
                }
            }
            return text;
        }
    }
}
