/*
 * Defines what a sign-in strategy must provide: its target server and vault, whether sign-in and
 * sign-out are needed or supported, and a security header produced by signing in through the two
 * services.
 */
namespace Autodesk.Connectivity.WebServicesTools
{
    public interface IWebServiceCredentials
    {
        string ServerName { get; }
        string VaultName { get; }
        bool RequiresSignIn { get; }
        bool RequiresSignOut { get; }
        bool SupportsSignIn { get; }
        bool SupportsSignOut { get; }
        SecurityHeaderInfo SecurityHeaderInfo { get; }
        SecurityHeaderInfo SignIn(Autodesk.Connectivity.WebServices.SecurityService secSvc, Autodesk.Connectivity.WebServices.WinAuthService winAuthSvc);
        void SignOut(Autodesk.Connectivity.WebServices.SecurityService secSvc, Autodesk.Connectivity.WebServices.WinAuthService winAuthSvc);
    }
}
