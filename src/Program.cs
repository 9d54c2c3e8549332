/*
 * Builds a test bundle for the player named on the command line. It joins a shared question
 * template with that player's text file beside the executable and fills in the player name. It
 * then writes six numbered C# tests into a folder named after the player. A batch script runs each
 * test with the copied executable.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace GuessNumber
{
    class Program
    {
        static void Main(string[] args)
        {
            // Without a player name there is nothing to build, so it prints usage and stops.
            if(args.Length == 0)
            {
                Console.WriteLine("Usage: GuessNumber <player>");
                return;
            }
            BuildScript(args[0]);
        }

        private static void BuildScript(string playerName)
        {
            var baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Inputs are looked up beside the executable, not in the working directory.
            var playerFile = Path.Combine(baseDir, playerName + ".txt");
            if(!File.Exists(playerFile))
            {
                Console.WriteLine("Can't find " + playerName + ".txt!");
                return;
            }
            var outputDir = Path.Combine(baseDir, playerName);
            if(!Directory.Exists(outputDir)) Directory.CreateDirectory(outputDir);

            var tmpl = File.ReadAllText(
                Path.Combine(baseDir, "CFFQuestion.txt")) +
                File.ReadAllText(playerFile);
            tmpl = tmpl.Replace("[$$player$$]", playerName);

            var bat = new StringBuilder();
            // The batch changes into the output folder, drive included, because the runner lines
            // use bare file names.
            bat.AppendLine("cd /d " + outputDir);
            // For player "p1" and i = 3 this writes p1-Test3.cs, which logs to CFF-p1-3.log.
            for(int i = 1; i <= 6; i++)
            {
                File.WriteAllText(
                    Path.Combine(outputDir, playerName + "-Test" + i + ".cs"),
                    tmpl.Replace("[$$testSet$$]", i.ToString()));
                bat.AppendFormat("MiniCSharpLab14 /batch /cs:{0}-Test{1}.cs "
                               + "/out:CFF-{0}-{1}.log /overwrite /timeout:10800\r\n",
                               playerName, i);
            }
            File.WriteAllText(Path.Combine(outputDir, "RunTest-" + playerName + ".bat"),
                bat.ToString());
            // Passing true overwrites a copy left by an earlier run.
            File.Copy(Path.Combine(baseDir, "MiniCSharpLab14.exe"),
                Path.Combine(outputDir, "MiniCSharpLab14.exe"), true);
        }
    }
}
