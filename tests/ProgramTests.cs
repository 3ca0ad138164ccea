/*
 * Checks the launcher: Main prints the usage line for a missing or unknown argument, and each game
 * started on an empty data folder shows a single HIBA message naming its ini file and disposes
 * itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace cycling.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void NoOrUnknownArgumentPrintsUsage()
        {
            TextWriter eredeti = Console.Out;
            StringWriter kimenet = new StringWriter();
            // Console output is captured and restored in finally, so a failing call cannot leave
            // it redirected.
            Console.SetOut(kimenet);
            try
            {
                Jatekok.ProgramHiv("Main", new object[] { new string[0] });
                // Each call must print the usage line once, giving two identical lines.
                Jatekok.ProgramHiv("Main", new object[] { new[] { "sakk" } });
            }
            finally { Console.SetOut(eredeti); }
            string sor = "Használat: cycling.exe memoria | memoria2 | kviz | kviz2" + Environment.NewLine;
            Assert.Equal(sor + sor, kimenet.ToString());
        }

        [Theory]
        [InlineData("memoria", "memoria.ini")]
        [InlineData("kviz", "kviz.ini")]
        [InlineData("kviz2", "kviz2.ini")]
        public void WithoutDataTheGameShowsHibaAndCloses(string jatek, string fajl)
        {
            string ures = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(ures);
            Form f = null;
            List<string> uzenetek = Jatekok.Uzenetek(() => f = Jatekok.Indit(jatek, ures));
            Directory.Delete(ures);
            Assert.Single(uzenetek);
            Assert.StartsWith("HIBA: ", uzenetek[0]);
            Assert.Contains(fajl, uzenetek[0]);
            Assert.True(f.IsDisposed);
        }
    }
}
