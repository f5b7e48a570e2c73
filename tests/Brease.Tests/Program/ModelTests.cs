/*
 * The program's model classes: opening the sample and saving it keeps the entered values (the
 * column tops and channel point elevations are worked out again from the deck) and the saved
 * file opens and saves unchanged; the substructure missing-data rules by foundation type.
 */
using System;
using System.IO;
using System.Linq;
using Brease1;
using Xunit;

namespace Brease.Tests
{
    public class ModelTests
    {
        static string Block(string text, string header)
        {
            int start = text.IndexOf(header);
            int end = text.IndexOf("\n#", start + 1);
            return text.Substring(start, end - start).Trim();
        }

        static string Save(FormGeneral form)
        {
            FormGeneral.BreaseFile = Path.GetTempFileName();
            form.TimerAutoSaveOn = true;
            form.WriteCbzFile();
            return File.ReadAllText(FormGeneral.BreaseFile).Replace("\r\n", "\n");
        }

        [Fact]
        public void SampleOpensAndSavesToTheSameModelValues()
        {
            FormGeneral form = App.Read(App.Sample);
            Assert.Empty(form.ReadErrorMessages);
            string saved = Save(form);
            string sample = File.ReadAllText(App.Sample).Replace("\r\n", "\n");
            foreach (var header in new[] { "#VERTICAL ALIGNMENT DATA#", "#CROSS SLOPE DATA#", "#SUPERSTRUCTURE DATA#", "#LOTB DATA#" })
                Assert.Equal(Block(sample, header), Block(saved, header));

            var reopened = App.Read(FormGeneral.BreaseFile);
            Assert.Empty(reopened.ReadErrorMessages);
            Assert.Equal(saved, Save(reopened));
            // Opening recomputes column tops and channel point elevations from the deck: at 10+50
            // the first curve gives 100.8125 and the 2 % cross slope over 20 adds 0.4.
            Assert.Equal(101.2125 - 4, reopened.SubItemsList[0].ColumnTopElevation, 6);
            var pier = reopened.SubItemsList[1];
            Assert.Equal(("Pier", "11+50.00", "PC", "10", "85", 88.0, "60", "4"), (pier.Name, pier.StationString, pier.FoundationType, pier.FootingWidth, pier.FootingBottomElevation, pier.FootingTopElevation, pier.PileTipElevation, pier.PileNumber));
            var face = reopened.XList[0].Data[0];
            Assert.Equal((0.0, 5.0, "Face of Abutment", 1050.0), (face.HDist, face.VDist, face.Description, face.Station));
            Assert.Equal(101.2125 - 5, face.Elevation, 6);
            Assert.Equal(95, reopened.XList[1].Data[0].Elevation);   // plans points keep their elevation
            Assert.Equal(new[] { 0.02, -0.01 }, reopened.VertCurveList.Select(c => c.BvcGrade / 100));
            var log = Assert.Single(reopened.ProjectLotbs);
            Assert.Equal(("B-1", "11+50.00", 55f), (log.Name, log.Station, log.Layers[1].BotElev));
        }

        [Fact]
        public void MissingDataFollowsTheFoundationType()
        {
            var item = new SubstructureItem(0) { Name = "Pier", FoundationType = "SF", ColumnTopWidth = "3", ColumnBottomWidth = "3", FootingWidth = "8", FootingThickness = "2", FootingBottomElevation = "90" };
            Assert.False(item.FindMissingItemData(false));
            Assert.False(item.FindMissingPileData(false));
            Assert.Equal(0, item.TremieSealThickness);

            item.FoundationType = "PCS";
            Assert.True(item.FindMissingItemData(false));   // seal bottom and pile tip
            item.TremieSealBottomElevation = "86";
            item.PileTipElevation = "60";
            Assert.False(item.FindMissingItemData(false));
            Assert.Equal((4.0, 86.0), (item.TremieSealThickness, item.PileTopElevation));
            Assert.True(item.FindMissingPileData(false));
            Assert.True(item.MissingPileData);

            item.FoundationType = "PE";
            item.PileWidth = "x";
            Assert.True(item.FindMissingPileData(false));   // a pile extension needs only a width
            item.PileWidth = "1";
            Assert.False(item.FindMissingPileData(false));
        }
    }
}
