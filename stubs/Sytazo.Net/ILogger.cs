// Stand-in for Walterlv.Logging, which the NuGet registry here does not serve: the one member the library calls.
namespace Walterlv.Logging
{
    public interface ILogger
    {
        void Error(string message);
    }
}
