// Stand-in for the EC data exchange engine: the handler of an engine's progress.
namespace Bentley.ECExchange
{
    public delegate void ExchangeProgressEventHandler (Engine sender, ExchangeProgressEventArgs args);
}
