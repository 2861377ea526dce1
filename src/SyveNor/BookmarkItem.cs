/*
 * Holds one bookmark: a named address span within a named stream, with a comment, a paint colour
 * and alpha, and a flag that the view clears after painting. Bookmarks.Add fills in these fields
 * and keeps its sorted indexes ordered by the two addresses.
 */
#region Using directives

using System;
using System.Drawing;

#endregion

namespace SyveNor
{
	#region BookmarkItem class

	public class BookmarkItem
	{
		#region class private fields

		private Int64 m_startAddress;
		private Int64 m_endAddress;
		private string m_bookmarkName;
		private string m_Comment;
		private string m_StreamName;

		#endregion class private fields

		#region public properties

		public string StreamName
		{
			get
			{
				return m_StreamName;
			}
			set
			{
				m_StreamName = value;
			}
		}

		public Int64 StartAddress
		{
			get
			{
				return m_startAddress;
			}
			set
			{
				m_startAddress = value;
			}
		}

		/// <summary>
		/// This is the inclusive last address. Bookmarks.Add sets it to StartAddress plus length,
		/// so a bookmark added at 10 with length 4 spans 10 through 14, and every lookup compares
		/// against it with &lt;=.
		/// </summary>
		public Int64 EndAddress
		{
			get
			{
				return m_endAddress;
			}
			set
			{
				m_endAddress = value;
			}
		}
		public string BookmarkName
		{
			get
			{
				return m_bookmarkName;
			}
			set
			{
				m_bookmarkName = value;
			}
		}

		/// <summary>
		/// Colour and alpha the bookmark is painted with.
		/// </summary>
		public Color Color { get; set; }

		public byte Alpha { get; set; }

		/// <summary>
		/// Cleared once the view has painted the bookmark.
		/// </summary>
		public bool NeedsCacheRefresh { get; set; } = true;

		public string Comment
		{
			get
			{
				return m_Comment;
			}
			set
			{
				m_Comment = value;
			}
		}
		#endregion
	}
	#endregion

}
