using System;

namespace Elrorex.EC20.SimplProgram
{
    /// <summary>
    /// Starts the module with address, port, username and password from the arguments, then takes one
    /// command a line: push, release or pulse NAME for a digital input, set NAME VALUE for an analog or
    /// serial input. Each output the module writes is printed as NAME = value.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.WriteLine("usage: <address> <port> <username> <password>");
                return 1;
            }

            var program = new SimplProgram(args[0], ushort.Parse(args[1]), args[2], args[3],
                (name, value) => Console.WriteLine("{0} = {1}", name, value));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    switch (words.Length > 1 ? words[0] : string.Empty)
                    {
                        case "push":
                            program.Push(words[1]);
                            break;
                        case "release":
                            program.Release(words[1]);
                            break;
                        case "pulse":
                            program.Pulse(words[1]);
                            break;
                        case "set":
                            program.Set(words[1], words.Length > 2 ? words[2] : string.Empty);
                            break;
                        default:
                            Console.WriteLine("commands: push NAME, release NAME, pulse NAME, set NAME VALUE");
                            break;
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine("{0}: {1}", exception.GetType().Name, exception.Message);
                }
            }

            return 0;
        }
    }
}
