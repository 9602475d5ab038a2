/*
 * Pairs a locate filter verdict with a text reason for refusal.
 */
namespace Bentley.Civil.CadSystem
    {
    public interface ILocateFilterResponse
        {
        LocateFilterResponse GetLocateFilterResponse();
        string CantAcceptReason();
        }
    }
