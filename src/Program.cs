/*
 * Picks one of four game windows by the first command-line argument and runs it as the main form;
 * with no argument or an unknown one it prints the usage line and exits.
 */
using System;
using System.Windows.Forms;

namespace cycling
{
    static class Program
    {
        static Form Jatek(string nev)
        {
            switch (nev)
            {
                case "memoria": return new memory(false);
                case "memoria2": return new memory(true);
                case "kviz": return new QuizForm();
                case "kviz2": return new QuizForm2();
                default: return null;
            }
        }

        [STAThread]
        static void Main(string[] args)
        {
            // Only args[0] is read; any further arguments are ignored.
            Form jatek = args.Length > 0 ? Jatek(args[0]) : null;
            if (jatek == null)
            {
                Console.WriteLine("Használat: cycling.exe memoria | memoria2 | kviz | kviz2");
                return;
            }
            Application.Run(jatek);
        }
    }
}
