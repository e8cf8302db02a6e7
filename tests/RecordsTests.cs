/*
 * Checks how ApplicationModel writes and reads the nine record times in the records file. A write
 * followed by a read restores every slot, and a bad line throws once the lines before it are
 * applied. The menu loads the file on start only until a game has ended.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class RecordsTests : GameTest
{
    [Fact]
    public void WrittenRecordsAreReadBackInAllNineSlots()
    {
        FieldInfo[] slots = typeof(ApplicationModel).GetFields().Where(f => f.Name.StartsWith("recordTimeSecs")).ToArray();
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].SetValue(null, 100 + i);
        }
        ApplicationModel.WriteProperties();
        foreach (FieldInfo slot in slots)
        {
            slot.SetValue(null, -1);
        }
        ApplicationModel.ReadProperties();
        Assert.Equal(Enumerable.Range(100, 9), slots.Select(slot => (int)slot.GetValue(null)));
    }

    [Theory]
    [InlineData("recordTimeSecsMedium", typeof(IndexOutOfRangeException))]
    [InlineData("recordTimeSecsMedium#soon", typeof(FormatException))]
    public void ABadLineThrowsAndKeepsTheLinesBeforeIt(string badLine, Type thrown)
    {
        // A line without # and one with a non-number value each throw; Easy, before the bad line,
        // keeps 42, and Hard, after it, stays -1.
        File.WriteAllLines(RecordsFile, new[] { "recordTimeSecsEasy#42", badLine, "recordTimeSecsHard#7" });
        Assert.Throws(thrown, ApplicationModel.ReadProperties);
        Assert.Equal(42, ApplicationModel.recordTimeSecsEasy);
        Assert.Equal(-1, ApplicationModel.recordTimeSecsHard);
    }

    [Fact]
    public void TheMenuReadsTheRecordsOnlyUntilAGameHasEnded()
    {
        Host.Load(0);
        Run("frames 1");
        Assert.Contains("Error accessing property files", Log);
        Assert.Equal(-1, ApplicationModel.recordTimeSecsEasy);

        File.WriteAllLines(RecordsFile, new[] { "recordTimeSecsEasy#42" });
        Host.Load(0);
        Run("frames 1");
        Assert.Equal(42, ApplicationModel.recordTimeSecsEasy);

        File.WriteAllLines(RecordsFile, new[] { "recordTimeSecsEasy#7" });
        // Once a game end time is set, loading the menu skips the file, so the slot keeps 42.
        ApplicationModel.lastGameEndingTime = DateTime.Now;
        Host.Load(0);
        Run("frames 1");
        Assert.Equal(42, ApplicationModel.recordTimeSecsEasy);
    }
}
