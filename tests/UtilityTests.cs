/*
 * Checks the utility types: Settings keys survive a save and load, UseToolList round-trips through
 * XML with tools on by default, ProgramReference tells whether a process or service runs, and its
 * XML round-trips.
 */
using System.Diagnostics;
using System.Xml.Linq;
using MelvaNor.TurboXPTools.Utility;
using Xunit;

namespace MelvaNor.TurboXPTools.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void SettingsKeepKeysWithSpacesAcrossSaveAndLoadAndReadUnsetKeysEmpty()
        {
            Settings.Set("Key With Spaces", "saved");
            Settings.Save();
            // The unsaved change is dropped by Load, which rereads what Save wrote.
            Settings.Set("Key With Spaces", "changed");
            Settings.Load();
            Assert.Equal("saved", Settings.Get("Key With Spaces"));
            Assert.Equal(string.Empty, Settings.Get("Never Set"));
        }

        [Fact]
        public void UseToolListRoundTripsAndDefaultsToOn()
        {
            // Only Icon Restore is set, so any other name, and an empty XML string, read as in
            // use.
            var list = new UseToolList();
            list.SetUse("Icon Restore", false);
            var loaded = UseToolList.FromXml(list.ToXml());
            Assert.False(loaded.UseTool("Icon Restore"));
            Assert.True(loaded.UseTool("Other Tool"));
            Assert.True(UseToolList.FromXml(string.Empty).UseTool("Icon Restore"));
        }

        [Fact]
        public void ProgramIsRunningByProcessNameOrNameAndServiceReadsFalseWhereItCannotAsk()
        {
            // The test's own process is running, so it must match both by ProcessName and by Name.
            string running = Process.GetCurrentProcess().ProcessName;
            Assert.True(new ProgramReference { Type = ProgramType.Exe, ProcessName = running }.IsRunning);
            Assert.True(new ProgramReference { Type = ProgramType.Exe, Name = running }.IsRunning);
            Assert.False(new ProgramReference { Type = ProgramType.Exe, Name = "no-such-process-here" }.IsRunning);
            // An unknown service must read false rather than throw.
            Assert.False(new ProgramReference { Type = ProgramType.Service, Name = "NoSuchService" }.IsRunning);
        }

        [Fact]
        public void ProgramReferenceXmlRoundTripsAndMissingChildrenTakeDefaults()
        {
            var program = new ProgramReference { Type = ProgramType.Service, Group = "G", Name = "N", ProcessName = "P", Path = @"C:\p.exe", RunAtStartup = true, Index = 3 };
            var loaded = ProgramReference.FromXElement(program.GenerateXElement());
            // Comparing the regenerated XML text checks every field at once.
            Assert.Equal(program.GenerateXElement().ToString(), loaded.GenerateXElement().ToString());

            // An element with no children must give Exe, an empty Name, false and 0.
            var empty = ProgramReference.FromXElement(new XElement("exe"));
            Assert.Equal(ProgramType.Exe, empty.Type);
            Assert.Equal(string.Empty, empty.Name);
            Assert.False(empty.RunAtStartup);
            Assert.Equal(0, empty.Index);
        }
    }
}
