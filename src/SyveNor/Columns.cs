/*
 * Keeps column geometry in a plain value type whose setters store any value as given, and declares
 * enums for edit mode and partial-line coloring.
 */
namespace SyveNor {
	/// <summary>
	/// As a struct, setting properties on a copy leaves the original unchanged.
	/// </summary>
	public struct ColumnInfo {
		
		private int m_StartPos;
		private int m_Width;
		private int m_MinimumWidth;

		public int MinimumWidth {
			get { return m_MinimumWidth; }
			set { m_MinimumWidth = value; }
		}
		
		public int StartPos {
			get { return m_StartPos; }
			set { m_StartPos = value; }
		}

		public int Width {
			get { return m_Width; }
			set { m_Width = value; }
		}
	}

	public enum KeyboardEditMode {
		Insert,
		Overwrite,
		Unknown
	}

	public enum PartialLineColoringStyle {
		fillColorLeftFromSelection,
		fillColorRightFromSelection,
		fillColorNone
	}
}
