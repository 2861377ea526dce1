/*
 * Keeps bookmarks in three indexes over the same BookmarkItem objects: a list sorted by start
 * address, a list sorted by end address, and a lookup by name. It also keeps scroll bar marks for
 * each stream. Add validates a new bookmark and binary searches for its place in each list; both
 * lists stay in the same order because Add rejects any overlap. The address lookups binary search
 * those lists to find the bookmarks touching a range or covering one address. Add and Remove lock
 * the name, end and start collections in that same order. The three indexes stay null until the
 * first Add or RemoveAll, and lookups made before then return null or false.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;
using SyveNor.WinForms;

#endregion

namespace SyveNor
{
	#region Bookmarks class

	public class Bookmarks
	{
		#region class private fields

		List<BookmarkItem> m_BookmarksByStartAddress;
		/// <summary>
		/// Holds the same items as the start list. Because bookmarks never overlap, sorting them by
		/// end gives the same order as sorting by start.
		/// </summary>
		List<BookmarkItem> m_BookmarksByEndAddress;
		Dictionary<string, BookmarkItem> m_BookmarksByName;
		/// <summary>
		/// Created at construction, unlike the three indexes. Add appends one mark per bookmark
		/// under that bookmark's stream name.
		/// </summary>
		Dictionary<string, ObservableCollection<ScrollBarBookmark>> m_BookmarksForScrollBar = new Dictionary<string, ObservableCollection<ScrollBarBookmark>>();

		#endregion class private fields

		#region public properties

		/// <summary>
		/// Returns the list itself, which is null until the first Add or RemoveAll.
		/// </summary>
		public List<BookmarkItem> BookmarksByStartAddress
		{
			get
			{
				return m_BookmarksByStartAddress;
			}
		}

		/// <summary>
		/// The scroll bar marks of each stream's bookmarks, by stream name.
		/// </summary>
		public Dictionary<string, ObservableCollection<ScrollBarBookmark>> BookmarksForScrollBar
		{
			get
			{
				return m_BookmarksForScrollBar;
			}
		}
		#endregion


		#region Bookmark handling
		/// <summary>
		/// Replaces the three indexes with new empty collections, which also takes the class out of
		/// its initial null state.
		/// </summary>
		public void RemoveAll()
		{
			m_BookmarksByStartAddress = new List<BookmarkItem>();
			m_BookmarksByEndAddress = new List<BookmarkItem>();
			m_BookmarksByName = new Dictionary<string, BookmarkItem>();
		}

		/// <summary>
		/// The name is looked up across all streams. If it belongs to a different stream, the
		/// bookmark stays in place and false is returned. The locks follow Add's name, end, start
		/// order.
		/// </summary>
		public bool Remove(string Name, string StreamName)
		{
			if (m_BookmarksByStartAddress == null)
				return false;

			lock (((ICollection)m_BookmarksByName).SyncRoot)
			{
				lock (((ICollection)m_BookmarksByEndAddress).SyncRoot)
				{
					lock (((ICollection)m_BookmarksByStartAddress).SyncRoot)
					{

						if (m_BookmarksByName.ContainsKey(Name))
						{

							BookmarkItem bmi = m_BookmarksByName[Name];
							if (bmi.StreamName != StreamName)
								return false;

							m_BookmarksByName.Remove(Name);
							// List.Remove matches by reference here, since BookmarkItem does not
							// override Equals.
							m_BookmarksByEndAddress.Remove(bmi);
							m_BookmarksByStartAddress.Remove(bmi);
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Collects the bookmarks touching RangeStartAddress through RangeStartAddress +
		/// RageLength, then returns the first one whose inclusive span holds Address. For example,
		/// range 0x100 with length 16 searches 0x100 to 0x110.
		/// </summary>
		public BookmarkItem GetBookmarkAtAddress(Int64 Address, Int64 RangeStartAddress, int RageLength)
		{
			if (m_BookmarksByStartAddress == null)
				return null;

			{
				List<BookmarkItem> BookmarkItemList = GetBookmarksPerAddressRange(RangeStartAddress, RangeStartAddress + RageLength);
				if (BookmarkItemList != null)
				{
					foreach (BookmarkItem bmi in BookmarkItemList)
					{
						if (Address >= bmi.StartAddress && Address <= bmi.EndAddress)
						{
							return bmi;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Names are unique across all streams, and the overlap test also covers every stream.
		/// Every check throws before any bookmark is stored, so a rejected call leaves no partial
		/// entry.
		/// </summary>
		public BookmarkItem Add(string Name, string StreamName, Int64 StartAddress, int length, string Comment)
		{
			if (m_BookmarksByStartAddress == null)
			{
				m_BookmarksByStartAddress = new List<BookmarkItem>();
			}
			if (m_BookmarksByEndAddress == null)
			{
				m_BookmarksByEndAddress = new List<BookmarkItem>();
			}
			if (m_BookmarksByName == null)
			{
				m_BookmarksByName = new Dictionary<string, BookmarkItem>();
			}

			lock (((ICollection)m_BookmarksByName).SyncRoot)
			{
				lock (((ICollection)m_BookmarksByEndAddress).SyncRoot)
				{
					lock (((ICollection)m_BookmarksByStartAddress).SyncRoot)
					{
						if (m_BookmarksByName.ContainsKey(Name))
						{
							throw new Exception("Bookmark '" + Name + "' already exists");
						}
						// A length of 0 is allowed and gives a one-address bookmark, since
						// EndAddress then equals StartAddress.
						if ((length < 0) || (length > 256))
						{
							throw new Exception("Bookmark cannot be longer than 256 bytes");
						}

						// Spans are inclusive at both ends, so touching counts as overlap. With
						// 10..14 present, a bookmark at 14 fails the first test. One at 8 with
						// length 10 (8..18) passes the first test but fails the second, which
						// catches a new span enclosing an existing one.
						foreach (BookmarkItem bmi in m_BookmarksByStartAddress)
						{
							if (StartAddress >= bmi.StartAddress && StartAddress <= bmi.EndAddress
								|| StartAddress + length >= bmi.StartAddress && StartAddress + length <= bmi.EndAddress)
							{
								throw new Exception("Bookmarks cannot overlap");
							}
							if (StartAddress <= bmi.StartAddress && StartAddress + length >= bmi.EndAddress)
							{
								throw new Exception("Bookmarks cannot overlap");
							}
						}

						BookmarkItem newBookmarkItem = new BookmarkItem();
						newBookmarkItem.BookmarkName = Name;
						newBookmarkItem.StartAddress = StartAddress;
						newBookmarkItem.EndAddress = StartAddress + length;
						newBookmarkItem.StreamName = StreamName;
						newBookmarkItem.Comment = Comment;
						// The stream's scroll bar marks get one under the bookmark's name; the view
						// places it at the bookmark's row.
						if (!m_BookmarksForScrollBar.ContainsKey(StreamName))
						{
							m_BookmarksForScrollBar.Add(StreamName, new ObservableCollection<ScrollBarBookmark>());
						}
						m_BookmarksForScrollBar[StreamName].Add(new ScrollBarBookmark { Name = Name });
						m_BookmarksByName.Add(Name, newBookmarkItem);

						// The empty case is handled separately because FindIndexToInsertAddress
						// reads the middle element before checking bounds, which would index an
						// empty list.
						if (m_BookmarksByStartAddress.Count == 0)
						{
							m_BookmarksByStartAddress.Insert(0, newBookmarkItem);
						}
						else
						{
							int idxToInsert = FindIndexToInsertAddress(StartAddress, 0, m_BookmarksByStartAddress.Count - 1);
							m_BookmarksByStartAddress.Insert(idxToInsert, newBookmarkItem);
						}

						if (m_BookmarksByEndAddress.Count == 0)
						{
							m_BookmarksByEndAddress.Insert(0, newBookmarkItem);
						}
						else
						{
							// Searches the end-sorted list with the new start address. Since no
							// overlap is allowed, the first bookmark ending at or after that start
							// lies wholly after the new one, so this index matches its position in
							// the start list.
							int idxToInsert = FindIndexToInsertEndAddress(StartAddress, 0, m_BookmarksByEndAddress.Count - 1);
							m_BookmarksByEndAddress.Insert(idxToInsert, newBookmarkItem);
						}
						return newBookmarkItem;
					}
				}
			}
		}

		/// <summary>
		/// Adds a bookmark painted with the given colour and alpha.
		/// </summary>
		public BookmarkItem Add(string Name, string StreamName, Int64 StartAddress, int length, string Comment, Color color, byte alpha)
		{
			// Leaves all checks and indexing to the five-argument Add, then sets the paint fields
			// on the item it returns.
			BookmarkItem item = Add(Name, StreamName, StartAddress, length, Comment);
			item.Color = color;
			item.Alpha = alpha;
			return item;
		}

		/// <summary>
		/// Returns the dictionary itself, which is null until the first Add or RemoveAll.
		/// </summary>
		public Dictionary<string, BookmarkItem>  BookmarksByName
		{
			get
			{
				return m_BookmarksByName;
			}
		}

		/// <summary>
		/// Returns null when there are no bookmarks, and otherwise a list that may be empty. Take
		/// bookmarks 10..14 and 20..30 with range 12..25. The first pass starts at 20..30, whose
		/// end of 30 is past 25, so it adds nothing. The second pass starts at 10..14, the first
		/// bookmark ending at or after 12, and takes both bookmarks, since each starts at or before
		/// 25.
		/// </summary>
		public List<BookmarkItem> GetBookmarksPerAddressRange(Int64 StartAddress, Int64 EndAddress)
		{
			if (m_BookmarksByStartAddress == null || m_BookmarksByStartAddress.Count == 0)
				return null;

			List<BookmarkItem> ret = new List<BookmarkItem>();
			int StartIdx;
			StartIdx = FindIndexToInsertAddress(StartAddress, 0, m_BookmarksByStartAddress.Count - 1);
			// The first pass takes the bookmarks that start at or after StartAddress and end by
			// EndAddress, i.e. wholly inside the range. It stops at the first one ending past the
			// range, because later ones end later still.
			while (StartIdx < m_BookmarksByStartAddress.Count && m_BookmarksByStartAddress[StartIdx].EndAddress <= EndAddress)
			{

				if (!ret.Contains(m_BookmarksByStartAddress[StartIdx]))
				{
					ret.Add(m_BookmarksByStartAddress[StartIdx]);
				}
				StartIdx++;
			}


			// Second pass picks up markers that started before StartAddress but reach into it, up
			// to the first marker starting past EndAddress; Contains skips ones already found.
			StartIdx = FindIndexToInsertEndAddress(StartAddress, 0, m_BookmarksByStartAddress.Count - 1);
			// Add and Remove always change both lists together, so the start list's count also
			// bounds the end list.
			while (StartIdx < m_BookmarksByEndAddress.Count && m_BookmarksByEndAddress[StartIdx].EndAddress >= StartAddress
				&& m_BookmarksByEndAddress[StartIdx].StartAddress <= EndAddress)
			{

				if (!ret.Contains(m_BookmarksByEndAddress[StartIdx]))
				{
					ret.Add(m_BookmarksByEndAddress[StartIdx]);
				}
				StartIdx++;
			}
			return ret;
		}

		/// <summary>
		/// The markers of one stream in the address range, or null when there are none at all.
		/// </summary>
		public List<BookmarkItem> GetBookmarksPerAddressRange(Int64 StartAddress, Int64 EndAddress, string StreamName)
		{
			// The filter runs after the full lookup, so the result is an empty list rather than
			// null when bookmarks exist only in other streams.
			List<BookmarkItem> all = GetBookmarksPerAddressRange(StartAddress, EndAddress);
			return all == null ? null : all.FindAll(b => b.StreamName == StreamName);
		}

		/// <summary>
		/// A lower-bound binary search: it returns the index of the first bookmark whose
		/// StartAddress is at least Address, or one past the last index searched when all are
		/// smaller. The caller must pass a non-empty list. With starts 10, 30 and 50, it returns 1
		/// for 30, 0 for 5 and 3 for 60.
		/// </summary>
		private int FindIndexToInsertAddress(Int64 Address, int startIdxToSearch, int lastIndexToSearch)
		{
			while (true)
			{
				int indexToCompare = (lastIndexToSearch + startIdxToSearch) / 2;
				Int64 addrToCompare = m_BookmarksByStartAddress[indexToCompare].StartAddress;

				if (addrToCompare < Address)
				{
					startIdxToSearch = indexToCompare + 1;
					if (startIdxToSearch == lastIndexToSearch + 1)
						return startIdxToSearch;
				}
				else
				{
					if (indexToCompare == startIdxToSearch)
						return startIdxToSearch;
					lastIndexToSearch = indexToCompare - 1;
				}
			}
		}
		/// <summary>
		/// Performs the same lower-bound search, but compares EndAddress in the end list and
		/// returns 0 for an empty list.
		/// </summary>
		private int FindIndexToInsertEndAddress(Int64 Address, int startIdxToSearch, int lastIndexToSearch)
		{
			if (m_BookmarksByEndAddress.Count == 0)
				return 0;
			while (true)
			{
				int indexToCompare = (lastIndexToSearch + startIdxToSearch) / 2;
				Int64 addrToCompare = m_BookmarksByEndAddress[indexToCompare].EndAddress;

				if (addrToCompare < Address)
				{
					startIdxToSearch = indexToCompare + 1;
					if (startIdxToSearch == lastIndexToSearch + 1)
						return startIdxToSearch;
				}
				else
				{
					if (indexToCompare == startIdxToSearch)
						return startIdxToSearch;
					lastIndexToSearch = indexToCompare - 1;
				}
			}
		}
		/// <summary>
		/// Searching for Address + 1 and stepping back one gives the last bookmark starting at or
		/// before Address. With bookmarks 10..14 and 20..30: Address 14 picks 10..14 and returns
		/// it; 16 picks 10..14 but lies past its end, so the result is null; 5 gives index -1 and
		/// null.
		/// </summary>
		public BookmarkItem BookmarkStatus(Int64 Address)
		{
			if (m_BookmarksByStartAddress == null || m_BookmarksByStartAddress.Count == 0)
				return null;

			// Markers do not overlap, so only the last one starting at or before Address can
			// cover it.
			int idx = FindIndexToInsertAddress(Address + 1, 0, m_BookmarksByStartAddress.Count - 1) - 1;
			BookmarkItem bi = idx < 0 ? null : m_BookmarksByStartAddress[idx];
			// Every path through the body returns or breaks, so the loop runs at most once.
			while (bi != null)
			{
				if (Address >= bi.StartAddress)
				{
					if (Address <= bi.EndAddress)
					{
						return bi;
					}
					else
					{
						break;
					}
				}
				break;
			}

			return null;
		}


		#endregion
	}
	#endregion
}
