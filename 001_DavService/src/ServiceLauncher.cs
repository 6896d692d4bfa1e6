/*
 * Sets the router's base path and credentials from the command line or from built-in constants,
 * then opens a ResourceServiceHost on a URI built from the port. Start-up errors are printed with
 * usage text, and the process then waits for a line of input before exiting.
 */
using System;
using DavConstants = ResourceStrings.DavConstants;

internal class ServiceLauncher
{
    private const int DefaultPort = 855;

    private static void Main(string[] args)
    {

        try
        {
            int listenPort = DefaultPort;

            // Three arguments are base path, user and password, with an optional fourth for the
            // port. Any other count uses the default constants and port 855.
            if (args.Length == 3 || args.Length == 4)
            {
                ResourceRouter.SetBasePath(args[0]);
                ResourceRouter.SetUserName(args[1]);
                ResourceRouter.SetPassword(args[2]);

                //test whether the forth parameter is valid port number
                if (args.Length == 4 && !int.TryParse(args[3], out listenPort))
                {
                    Console.WriteLine(DavConstants.InvalidPort, args[3]);
                    // A failed TryParse leaves listenPort at 0, so it has to be reset to the
                    // default.
                    listenPort = DefaultPort;
                }
            }
            else
            {
                ResourceRouter.SetBasePath(DavConstants.BasePath);
                ResourceRouter.SetUserName(DavConstants.UserName);
                ResourceRouter.SetPassword(DavConstants.Password);
            }

            // The host is opened and the method returns, so the listener keeps running until
            // ReadLine below completes.
            DavServiceHost host = new ResourceServiceHost(new Uri(String.Format(DavConstants.ConnectionUri, listenPort)));
            host.Open();
        }
        catch (Exception ex)
        {
            // Prints the message, stack trace and usage, then still waits at ReadLine.
            Console.WriteLine(DavConstants.FailedToStart);
            Console.WriteLine(ex.Message);
            Console.WriteLine(ex.StackTrace);
            Console.WriteLine();
            Console.WriteLine(DavConstants.Usage);
            Console.WriteLine(DavConstants.UsageExample);
        }

        Console.ReadLine();

    }
}
