/*
 * Carries one insert/overwrite request from the dialog to its subscribers. It holds the byte
 * pattern, the repeat count, whether to insert or overwrite, the start address and the source file
 * name. The constructor stores all five values as given, and each has a plain read/write property.
 */
using System;

namespace SyveNor
{
    public class InsertOverwriteRequestEventArgs:EventArgs
    {
        /// <summary>
        /// Holds the array reference that was passed in, not a copy, so later changes to that array
        /// show here.
        /// </summary>
        private byte[] m_PatternToEnter;
        private Int32 m_RepeatCount;
        private bool m_InsertEditMode;
        private Int64 m_StartAddress;
        private string m_fileName;
        public byte[] PatternToEnter
        {
            get { return m_PatternToEnter; }
            set { m_PatternToEnter = value; }
        }
        public Int32 RepeatCount
        {
            get { return m_RepeatCount; }
            set { m_RepeatCount = value; }
        }
        public bool InsertEditMode
        {
            get { return m_InsertEditMode; }
            set { m_InsertEditMode = value; }
        }
        public Int64 StartAddress
        {
            get { return m_StartAddress; }
            set { m_StartAddress = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public InsertOverwriteRequestEventArgs(byte[] PatternToEnter, Int32 RepeatCount, bool InsertEditMode, Int64 StartAddress, string fileName)
        {
            m_PatternToEnter = PatternToEnter;
            m_RepeatCount = RepeatCount;
            m_InsertEditMode = InsertEditMode;
            m_StartAddress = StartAddress;
            m_fileName = fileName;
        }
    }
}
