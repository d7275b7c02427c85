// Stand-in for the maker's Dorvodor.Core pipes library (not available): only the members that
// Dorvodor.Registration.Api calls. See ClientPipe.cs for the protocol.
namespace Dorvodor.Core.Pipes
{
    public enum PipeMessageMode
    {
        Stream
    }
}
