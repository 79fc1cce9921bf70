using System;
using System.Collections.Generic;
using System.Drawing;
using GraphLib;
using Xunit;

namespace Patroller2.Tests
{
    public class HistoryTests
    {
        private static PermalogHistogram Histogram(HistogramType type, params int[] binAndCount)
        {
            List<int> data = new List<int>(new int[100]);
            for (int i = 0; i < binAndCount.Length; i += 2)
                data[binAndCount[i]] = binAndCount[i + 1];
            PermalogHistogram histogram = new PermalogHistogram(type);
            histogram.SetData(data);
            return histogram;
        }

        [Fact]
        public void LevelAndSpread_ComeFromTheSummedBinsOfOneType()
        {
            PermalogPlus logger = new PermalogPlus(123456);
            logger.AddHistogram(Histogram(HistogramType.Normal, 40, 60, 41, 30, 42, 10));
            logger.AddHistogram(Histogram(HistogramType.Normal, 40, 20, 41, 50, 42, 30));
            logger.AddHistogram(Histogram(HistogramType.Aqualog, 90, 100));

            // totals 80/80/40: the first highest bin is the level, 1%..99% of the samples span the spread
            logger.CalculateLevelAndSpread(HistogramType.Normal);
            Assert.Equal(new object[] { 40, 3, 80, 200, 40f, 50f },
                new object[] { logger.Level, logger.Spread, logger.HighSamples, logger.TotalSamples, logger.SamplesP, logger.Peak });

            logger.CalculateLevelAndSpread(HistogramType.Aqualog);
            Assert.Equal(new object[] { 90, 1, 100f }, new object[] { logger.Level, logger.Spread, logger.Peak });

            logger.DeleteHistograms();
            logger.CalculateLevelAndSpread(HistogramType.Normal);
            Assert.Equal(new object[] { 0, 0, 0f }, new object[] { logger.Level, logger.Spread, logger.Peak });
        }

        [Fact]
        public void Graph_RefusesMissingOrTooMuchData_AndDrawsItsTexts()
        {
            Bitmap bitmap = new Bitmap(240, 200);
            Graphics g = Graphics.FromImage(bitmap);
            Graph graph = new Graph("x", "y", "z", new Rectangle(0, 0, 240, 200));
            Assert.Throws<NullDataException>(() => graph.setData(new List<int[]>()));
            Assert.Throws<NullGraphicsException>(() => graph.drawGraph(null));
            Assert.Throws<NoDataException>(() => graph.drawGraph(g));

            List<int[]> data = new List<int[]>();
            for (int i = 0; i < 30; i++)
                data.Add(new int[100]);
            data[0][50] = 9;
            graph.setData(data);
            graph.setTextColour(Color.Black);
            graph.setTextLeft1("Level 50dB");
            graph.drawGraph(g);
            bool textDrawn = false;
            for (int x = 0; x < 120 && !textDrawn; x++)
                for (int y = 7; y < 14 && !textDrawn; y++)
                    textDrawn = bitmap.GetPixel(x, y).GetBrightness() < 0.3f;
            Assert.True(textDrawn);

            graph.setData(new List<int[]> { new int[100] });
            Assert.Throws<DataExceedsMaximumException>(() => graph.drawGraph(g));
        }
    }
}
