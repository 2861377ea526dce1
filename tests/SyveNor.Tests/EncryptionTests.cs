/*
 * Checks the file ciphers, the encryption dialog and file statistics against files in a temporary
 * folder. Each cipher encrypts one file into a second file and decrypts it into a third, using a
 * password, so the tests compare bytes on disk. FileStats is checked against byte counts whose
 * results can be worked out by hand.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using SyveNor.WinForms;
using Xunit;
using static SyveNor.Tests.TestViews;

namespace SyveNor.Tests
{
    public class EncryptionTests : IDisposable
    {
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public EncryptionTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        private string Write(string name, byte[] data)
        {
            string path = Path.Combine(m_Dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        public static TheoryData<BaseEncryption> Ciphers()
        {
            return new TheoryData<BaseEncryption> { AES.Create(), SyveNor.DES.Create(), Rc2.Create(), SyveNor.Rijndael.Create(), TripleDes.Create() };
        }

        [Theory]
        [MemberData(nameof(Ciphers))]
        public void EachCipherRoundTripsAFile(BaseEncryption cipher)
        {
            byte[] data = new byte[5000];
            // A fixed seed gives the same bytes on every run.
            new Random(7).NextBytes(data);
            string plain = Write("plain.bin", data);
            string enc = Path.Combine(m_Dir, "enc.bin");
            string dec = Path.Combine(m_Dir, "dec.bin");

            cipher.Encrypt(plain, enc, "correct horse");
            cipher.Decrypt(enc, dec, "correct horse");

            // The encrypted bytes must differ from the input, and decrypting them must give the
            // input back exactly.
            Assert.NotEqual(data, File.ReadAllBytes(enc));
            Assert.Equal(data, File.ReadAllBytes(dec));
        }

        [Fact]
        public void WrongPasswordFailsToDecrypt()
        {
            byte[] data = new byte[3000];
            new Random(3).NextBytes(data);
            string enc = Path.Combine(m_Dir, "enc.bin");
            AES.Create().Encrypt(Write("plain.bin", data), enc, "right password");

            string dec = Path.Combine(m_Dir, "dec.bin");
            // A wrong password must throw a CryptographicException or a type derived from it.
            Assert.ThrowsAny<CryptographicException>(() => AES.Create().Decrypt(enc, dec, "wrong password"));

            // The failed run leaves no file open: the right password writes the same output.
            AES.Create().Decrypt(enc, dec, "right password");
            Assert.Equal(data, File.ReadAllBytes(dec));
        }

        [Fact]
        public void AnEmptyPasswordIsReportedBeforeAnExistingOutputIsDeleted()
        {
            string output = Write("out.bin", new byte[] { 1, 2, 3 });
            using (var form = new Form())
            {
                var dlg = new EncryptionDlg { Dock = DockStyle.Fill };
                form.Controls.Add(dlg);
                form.Show();
                // No password is entered, so the encrypt click runs into an empty password.
                Field<TextBox>(dlg, "tbInput").Text = Write("plain.bin", new byte[100]);
                Field<TextBox>(dlg, "tbOutput").Text = output;
                // Each message box is answered Yes: overwrite the output, if asked.
                WithDialogs(Field<Button>(dlg, "btnEncrypt").PerformClick, f => f.DialogResult = DialogResult.Yes);
            }
            // The output file still exists, so the empty password was reported before the file
            // could be deleted.
            Assert.True(File.Exists(output));
        }

        [Fact]
        public void FileStatsOfKnownBytes()
        {
            // 4096 bytes in which each value from 0 to 255 occurs 16 times.
            byte[] uniform = new byte[256 * 16];
            for (int i = 0; i < uniform.Length; i++)
            {
                uniform[i] = (byte)i;
            }
            FileStats stats = new FileStats(Write("uniform.bin", uniform), 1, 4096);
            // 256 equally likely values give 8 bits of entropy, reported as 1.0 because it is a
            // share of the 8-bit maximum, and each value's chance is 1/256.
            Assert.Equal(1.0, stats.GlobalStats.Entropy, 6);
            Assert.Equal(1.0 / 256, stats.GlobalStats.MaximumProbability, 6);

            byte[] halves = new byte[2048];
            for (int i = 1024; i < halves.Length; i++)
            {
                halves[i] = 0xFF;
            }
            stats = new FileStats(Write("halves.bin", halves), 1, 4096);
            // Two values, each with a chance of one half, give 1 bit, and 1 of 8 bits is 0.125.
            Assert.Equal(1.0 / 8, stats.GlobalStats.Entropy, 6);
            Assert.Equal(0.5, stats.GlobalStats.MaximumProbability, 6);
        }
    }
}
