using System;
using System.Linq;
using System.IO;
using System.Diagnostics;


namespace ConsoleApplication1
{
    class Program
    {

        static void Main(string[] args)
        {
            #region variables
            String helper = "java -cp ";
            String javacc = "";
            String jjtree = "";
            String javaC = "";
            String ini;

            // read helper Ini file for helper classpath
            try
            {
                StreamReader read = new StreamReader("helperIni.txt");
                // The first ini line is the full javac command used for compiling.
                if ((ini = read.ReadLine()) != null)
                    javaC = ini;

                if ((ini = read.ReadLine()) != null)
                {
                    // The second ini line is the classpath. For example, "lib\javacc.jar" gives
                    // "java -cp lib\javacc.jar javacc".
                    javacc = ini + " javacc";
                    jjtree = ini + " jjtree";
                }
                read.Close();
            }
            catch
            {
                Console.WriteLine("Failed to read helperIni");
                Console.Read();
                return;
            }
            #endregion

            bool apply = true;
            while (apply)
            {
                #region setup paths for processing

                Console.WriteLine("DRAG .JJ OR .JJT HERE");
                string nPath = Console.ReadLine();

                // This is checked before the quotes are trimmed, and accepts ".jj" anywhere in the
                // path.
                if (!nPath.Contains(".jj"))
                {
                    Console.WriteLine("Can only suse .jj or .jjt files");
                    Console.ReadLine();
                    return;
                }
                nPath = nPath.Trim('"');
                // cmd chains "cd" and the command with "&". A bare file name with no backslash
                // runs in ".".
                string runpath = "cd \"" + (nPath.LastIndexOf('\\') < 0 ? "." : nPath.Substring(0, nPath.LastIndexOf('\\'))) + "\"";
                string name = nPath.Substring(nPath.LastIndexOf('\\') + 1);
                #endregion

                #region prepare command prompt
                Process process = new Process();
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "cmd.exe";
                process.StartInfo = startInfo;
                ConsoleKey r;
                // A .jjt runs jjtree first, then falls through to javacc.
                if (nPath.Contains(".jjt"))
                {
                    #region run jjtree on a .jjt file
                    startInfo.Arguments = "/K " + runpath + "&" + helper + jjtree + " \"" + name + "\"";
                    process.Start();
                    Console.WriteLine("proceed? y/n");
                    do
                    {
                        r = Console.ReadKey().Key;
                    } while (r != ConsoleKey.Y && r != ConsoleKey.N);

                    // /K keeps the cmd window open, so it never exits on its own. The same Process
                    // is reused, so the previous window is killed before the next start.
                    if (!process.HasExited)
                        process.Kill();
                    #endregion
                }
                #region run javacc
                // jjtree is expected to write a .jj file with the same base name. For a .jj input
                // the Replace changes nothing.
                startInfo.Arguments = "/K " + runpath + "&" + helper + javacc + " \"" + name.Replace(".jjt", ".jj") + "\"";
                process.Start();
                Console.WriteLine("compile? y/n");
                do
                {
                    r = Console.ReadKey().Key;
                } while (r != ConsoleKey.Y && r != ConsoleKey.N);

                if (!process.HasExited)
                    process.Kill();

                if (r == ConsoleKey.Y)
                {
                    startInfo.Arguments = "/K " + runpath + "&" + javaC + " *.java";
                    process.Start();
                }
                #endregion

                #region run class file
                Console.WriteLine("run? y/n");
                do
                {
                    r = Console.ReadKey().Key;
                } while (r != ConsoleKey.Y && r != ConsoleKey.N);

                if (!process.HasExited)
                    process.Kill();

                if (r == ConsoleKey.Y)
                {
                    // .jjt must be stripped before .jj, or "x.jjt" would become "xt". The class is
                    // run with the classpath ".\" from the file's folder.
                    startInfo.Arguments = "/K " + runpath + "&" + helper + ".\\ \"" + name.Replace(".jjt", "").Replace(".jj", "") + "\"";
                    process.Start();
                }
                #endregion

                #region apply again
                Console.WriteLine("process new file? y/n");
                do
                {
                    r = Console.ReadKey().Key;
                } while (r != ConsoleKey.Y && r != ConsoleKey.N);
                apply = r == ConsoleKey.Y;
                #endregion
                #endregion
            }
            Console.WriteLine("\n---end---");
            Console.ReadLine();
        }
    }
}
