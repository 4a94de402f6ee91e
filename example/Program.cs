// The start: builds the menu, then plays the commands read from standard input.
using System;

Host.start();
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        if (!Host.run(line)) break;
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
