using System;
using System.IO;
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
            Console.SetOut(kimenet);
            try
            {
                Jatekok.ProgramHiv("Main", new object[] { new string[0] });
                Jatekok.ProgramHiv("Main", new object[] { new[] { "sakk" } });
            }
            finally { Console.SetOut(eredeti); }
            string sor = "Használat: cycling.exe memoria | memoria2 | kviz | kviz2" + Environment.NewLine;
            Assert.Equal(sor + sor, kimenet.ToString());
        }
    }
}
