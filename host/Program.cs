// The phone for the app in text: one command a line from standard input, the screen after each.
using Host;

var phone = Phone.Start();
Console.WriteLine(phone.FirstScreen);
if (phone.Screen() is var screen && screen != phone.FirstScreen)
    Console.WriteLine(screen);
while (Console.ReadLine() is { } line && line.Trim() != "quit")
{
    if (line.Trim().Length == 0)
        continue;
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    try
    {
        Console.WriteLine(phone.Do(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("[phone] unhandled exception on the main thread: " + e);
    }
}
