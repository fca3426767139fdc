using System.Configuration;

namespace JammaSMPPWindow
{
    static class Program
    {
        // The connection string comes from the running program's App.config <connectionStrings>.
        public static string ConnectionString = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;
    }
}
