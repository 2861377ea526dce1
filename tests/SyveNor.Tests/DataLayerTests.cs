/*
 * Checks the data layer below the hex view: loading a file into a VeryGenericStream, searching it
 * through FindinFile in three ways, and editing it with undo and redo. Each test writes its bytes
 * to a temporary file first, and Dispose deletes that file. Searches finish on another thread and
 * report through events. FindNext and FindAll wait on a ManualResetEventSlim so each search can be
 * treated as a plain call that returns its result, while FindInStream returns its answer directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using MemoryMappedFiles;
using PInvoke;
using Xunit;

namespace SyveNor.Tests
{
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// Two MiB, the size of the first window. Hits are placed before it, after it and across
        /// its end, so a match that runs from one window into the next must still be found.
        /// </summary>
        private const int Window = 2097152;
        private readonly string m_File = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(m_File);
        }

        /// <summary>
        /// Writes data over the test's file and loads it with the given access, passing the whole
        /// array's length as the size.
        /// </summary>
        private VeryGenericStream Load(byte[] data, EFileAccess access)
        {
            File.WriteAllBytes(m_File, data);
            var stream = new VeryGenericStream();
            Assert.True(stream.LoadFromFile(m_File, 1, data.Length, access));
            return stream;
        }

        private static void Put(byte[] data, int at, byte[] bytes)
        {
            bytes.CopyTo(data, at);
        }

        /// <summary>
        /// Zeros, a hex pattern across the first 2 MiB window and after it, a masked target,
        /// ASCII text in mixed case, UTF-16 text past the first window that would overlap
        /// with itself, and UTF-8 text twice after bytes that decode to fewer characters.
        /// </summary>
        private static byte[] SearchData()
        {
            // Bytes not set below stay zero, and the 64 KiB past the window leave room for the
            // hits placed after it.
            var data = new byte[Window + 65536];
            // Starts two bytes before the window ends, so DE AD lie in the first window and BE EF
            // in the next.
            Put(data, Window - 2, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });
            Put(data, Window + 1000, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF });
            // With the mask F0 F0 only the high nibbles are compared. 0x12 & 0xF0 is 0x10 and 0x34
            // & 0xF0 is 0x30, which matches the pattern 10 30, while the zero bytes around it give
            // 0x00 and miss.
            Put(data, 3000, new byte[] { 0x12, 0x34 });
            Put(data, 5000, Encoding.ASCII.GetBytes("hELLo"));
            // "nana" matches at both character 0 and character 2 of "NaNaNa". Only Window + 2000
            // is expected, so after a hit the search must go on from the byte after it.
            Put(data, Window + 2000, Encoding.Unicode.GetBytes("NaNaNa"));
            // "Größe" takes seven UTF-8 bytes for five characters, because ö and ß take two each,
            // so the second copy starts at Window + 3007.
            Put(data, Window + 3000, Encoding.UTF8.GetBytes("GrößeGröße"));
            return data;
        }

        /// <summary>
        /// Each row gives the pattern, an optional bit mask, the encoding, how the pattern is read
        /// and the hits expected in order. "Hello" must match "hELLo" and "GRÖßE" must match
        /// "Größe", so these searches ignore case.
        /// </summary>
        public static TheoryData<byte[], byte[], TextEncoding, HexOrTextViewMode, long[]> Searches()
        {
            return new TheoryData<byte[], byte[], TextEncoding, HexOrTextViewMode, long[]>
            {
                { new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, null, TextEncoding.ASCII, HexOrTextViewMode.HEX, new long[] { Window - 2, Window + 1000 } },
                { new byte[] { 0x10, 0x30 }, new byte[] { 0xF0, 0xF0 }, TextEncoding.ASCII, HexOrTextViewMode.BINARY, new long[] { 3000 } },
                { Encoding.ASCII.GetBytes("Hello"), null, TextEncoding.ASCII, HexOrTextViewMode.TEXT, new long[] { 5000 } },
                { Encoding.Unicode.GetBytes("nana"), null, TextEncoding.Unicode, HexOrTextViewMode.TEXT, new long[] { Window + 2000 } },
                { Encoding.UTF8.GetBytes("GRÖßE"), null, TextEncoding.UTF8, HexOrTextViewMode.TEXT, new long[] { Window + 3000, Window + 3007 } },
            };
        }

        private static long FindNext(FindinFile fif, FindEventArgs e)
        {
            // Starts at -2 so it can't be mistaken for an address or for the -1 that means no more
            // hits.
            long found = -2;
            var done = new ManualResetEventSlim();
            fif.FindComplete += r => { found = r.Address; done.Set(); };
            fif.Find(e);
            // Waits up to ten seconds, so a search that never completes fails the test instead of
            // hanging it.
            Assert.True(done.Wait(10000));
            return found;
        }

        private static List<long> FindAll(FindinFile fif, FindEventArgs e)
        {
            List<long> found = null;
            var done = new ManualResetEventSlim();
            fif.FindAllComplete += r => { found = r.Addresses; done.Set(); };
            fif.FindAll(e);
            Assert.True(done.Wait(10000));
            return found;
        }

        [Theory]
        [MemberData(nameof(Searches))]
        public void FindFindAllAndFindInStreamReportEveryHit(byte[] pattern, byte[] mask, TextEncoding encoding, HexOrTextViewMode mode, long[] hits)
        {
            var stream = Load(SearchData(), EFileAccess.GENERIC_READ);
            Assert.False(stream.CanWrite);

            // The last argument is true for Find All and false for Find Next. The start address 0
            // is the same on every pass of the loop below, so the reused FindinFile is what moves
            // the search on from hit to hit.
            Assert.Equal(hits, FindAll(new FindinFile(null), new FindEventArgs(pattern, mask, encoding, false, mode, stream, 0, true)));

            // Find Next walks from hit to hit, then reports -1.
            var fif = new FindinFile(null);
            foreach (var hit in hits)
            {
                Assert.Equal(hit, FindNext(fif, new FindEventArgs(pattern, mask, encoding, false, mode, stream, 0, false)));
            }
            Assert.Equal(-1, FindNext(fif, new FindEventArgs(pattern, mask, encoding, false, mode, stream, 0, false)));

            // FindInStream searches a MemoryMappedStream over the same file and returns the first
            // hit without events.
            var file = new MemoryMappedStream();
            Assert.True(file.LoadFromFile(m_File, 0));
            Assert.Equal(hits[0], new FindinFile(null).FindInStream(
                new FindInStreamEventArgs(pattern, mask, encoding, false, mode, file, 0, true)));
            file.Close();
        }

        [Fact]
        public void ADrivePathLoadedAfterAFileIsReadInItsPlace()
        {
            // The stream already holds the four-byte file, so the load below has to replace that
            // content.
            var stream = Load(new byte[] { 1, 2, 3, 4 }, EFileAccess.GENERIC_READ);
            // Here a \\.\ path is a file of that name in the working folder.
            string device = @"\\.\" + Path.GetFileName(m_File);
            File.WriteAllBytes(device, new byte[] { 9, 8 });
            try
            {
                // The size passed is -1, yet the read below shows that the whole two-byte file is
                // loaded.
                Assert.True(stream.LoadFromFile(device, 1, -1, EFileAccess.GENERIC_READ));
                var data = new byte[4];
                // Four bytes are asked for, only the two in the file come back, and the rest of
                // the buffer keeps its zeros.
                Assert.Equal(2, stream.Read(data, 0L, 4));
                Assert.Equal(new byte[] { 9, 8, 0, 0 }, data);
                stream.Close();
            }
            finally
            {
                File.Delete(device);
            }
        }

        [Fact]
        public void FindAllStopsAtAThousandHits()
        {
            // 4000 bytes of 0xCC hold 2000 separate CC CC pairs, which is twice the number of hits
            // Find All is expected to return.
            var data = new byte[4000];
            for (int i = 0; i < data.Length; i++) data[i] = 0xCC;
            var stream = Load(data, EFileAccess.GENERIC_READ);

            var hits = FindAll(new FindinFile(null), new FindEventArgs(new byte[] { 0xCC, 0xCC }, null, TextEncoding.ASCII, false, HexOrTextViewMode.HEX, stream, 0, true));

            // Hits step by two because each search goes on after the previous hit: 0, 2, 4 and so
            // on up to 1998, the thousandth hit.
            Assert.Equal(Enumerable.Range(0, 1000).Select(i => 2L * i), hits);
        }

        private static byte[] ReadAll(VeryGenericStream stream, out ByteType[] types)
        {
            var buffer = new byte[stream.Length];
            // Gives each byte's type (unchanged, modified or inserted) and returns how many bytes
            // were read.
            Assert.Equal(buffer.Length, stream.Read(ref buffer, 0, out types));
            return buffer;
        }

        [Fact]
        public void EditsReadBackAndUndoRedoRestoreThem()
        {
            var original = Enumerable.Range(0, 16).Select(i => (byte)i).ToArray();
            var stream = Load(original, EFileAccess.GENERIC_READ | EFileAccess.GENERIC_WRITE);
            int historyChanges = 0;
            stream.HistoryChanged += e => historyChanges++;
            Assert.True(stream.CanWrite);

            // Worked through: inserting AA BB twice before byte 4 gives 0 1 2 3 AA BB AA BB 4 to
            // 15, 20 bytes in all. The replace at 2 turns bytes 2 and 3 into 11 and 22. The
            // replace at 19 hits the last byte, so 33 writes over 15 and 44, which falls past the
            // end, is dropped. Deleting three bytes at 0 leaves 22 AA BB AA BB 4 to 14 33, 17
            // bytes in all.
            stream.InsertValue(4, new byte[] { 0xAA, 0xBB }, 2, "insert");
            stream.ReplaceValue(2, new byte[] { 0x11, 0x22 }, "replace");
            stream.ReplaceValue(19, new byte[] { 0x33, 0x44 }, "replace at the end");
            stream.DeleteValue(0, 3, "delete");

            ByteType[] types;
            const ByteType N = ByteType.None, M = ByteType.Modified, I = ByteType.NewSegment;
            var edited = new byte[] { 0x22, 0xAA, 0xBB, 0xAA, 0xBB, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 0x33 };
            var editedTypes = new[] { M, I, I, I, I, N, N, N, N, N, N, N, N, N, N, N, M };
            Assert.Equal(edited, ReadAll(stream, out types));
            Assert.Equal(editedTypes, types);
            Assert.Equal(17, stream.Size);
            Assert.Equal(4, historyChanges);

            // The search reads the edited data too.
            Assert.Equal(new long[] { 1, 3 }, FindAll(new FindinFile(null), new FindEventArgs(new byte[] { 0xAA, 0xBB }, null, TextEncoding.ASCII, false, HexOrTextViewMode.HEX, stream, 0, true)));

            // Four undos take back all four edits, and every byte reads as None again.
            for (int i = 0; i < 4; i++) stream.UndoRedo(new UndoRedoRequestEventArgs(true));
            Assert.Equal(original, ReadAll(stream, out types));
            Assert.All(types, t => Assert.Equal(N, t));
            Assert.Equal(16, stream.Length);

            // Nothing left to undo: no change and no event.
            stream.UndoRedo(new UndoRedoRequestEventArgs(true));
            // Each undo and each redo raises one event, so the count goes 4, 8, 12. The extra undo
            // adds nothing.
            Assert.Equal(8, historyChanges);

            for (int i = 0; i < 4; i++) stream.UndoRedo(new UndoRedoRequestEventArgs(false));
            Assert.Equal(edited, ReadAll(stream, out types));
            Assert.Equal(editedTypes, types);
            Assert.Equal(12, historyChanges);

            // A new edit after an undo drops the edit that could have been redone.
            stream.UndoRedo(new UndoRedoRequestEventArgs(true));
            stream.DeleteValue(0, 1, "delete");
            stream.UndoRedo(new UndoRedoRequestEventArgs(false));
            // The undo brings back the 20-byte state, the delete makes it 19 bytes, and the redo
            // then finds nothing to redo.
            Assert.Equal(19, stream.Length);

            // Edits stay in the stream, and the file on disk still holds the original sixteen
            // bytes.
            Assert.Equal(original, File.ReadAllBytes(m_File));
            stream.Close();
        }
    }
}
