// Stand-in for MailAddress.TryCreate, which .NET 5 added and net48's System.Net.Mail.MailAddress
// lacks. This type shadows the framework's one for the program's code alone; the address is still
// checked by the framework's own MailAddress parser.
using System.Reflection;

namespace System.Net.Mail;

internal sealed class MailAddress
{
    private static readonly Type TypeFramework = typeof(Uri).Assembly.GetType("System.Net.Mail.MailAddress", true)!;

    private MailAddress()
    {
    }

    public static bool TryCreate(string? address, out MailAddress? result)
    {
        result = null;
        if (address is null)
            return false;

        try
        {
            Activator.CreateInstance(TypeFramework, address);
        }
        catch (TargetInvocationException exception) when (exception.InnerException is FormatException)
        {
            return false;
        }

        result = new MailAddress();
        return true;
    }
}
