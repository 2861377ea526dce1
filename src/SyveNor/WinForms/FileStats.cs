using System;
using System.IO;

namespace SyveNor.WinForms
{
    /// <summary>
    /// Byte statistics of a file: the histogram of its bytes, read in blocks, taking every
    /// step-th byte.
    /// </summary>
    public class FileStats
    {
        public class Stats
        {
            /// <summary>Shannon entropy of the bytes, normalised to 0..1 (bits per byte / 8).</summary>
            public double Entropy { get; internal set; }

            /// <summary>Frequency of the most common byte value, 0..1.</summary>
            public double MaximumProbability { get; internal set; }
        }

        public Stats GlobalStats { get; private set; }

        public FileStats(string path, int step, int blockSize)
        {
            long[] histogram = new long[256];
            long total = 0;
            byte[] buffer = new byte[blockSize];

            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int read;
                while ((read = fs.Read(buffer, 0, blockSize)) > 0)
                {
                    for (int i = 0; i < read; i += step)
                    {
                        histogram[buffer[i]]++;
                        total++;
                    }
                }
            }

            GlobalStats = new Stats();
            if (total == 0)
            {
                return;
            }
            double entropy = 0;
            long max = 0;
            foreach (long count in histogram)
            {
                if (count == 0)
                {
                    continue;
                }
                double p = (double)count / total;
                entropy -= p * Math.Log(p, 2);
                max = Math.Max(max, count);
            }
            GlobalStats.Entropy = entropy / 8;
            GlobalStats.MaximumProbability = (double)max / total;
        }
    }
}
