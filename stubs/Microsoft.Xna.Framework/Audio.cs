// Stand-in of the XNA Framework 1.0 audio namespace, which src/ imports and does not use.
namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
    }
}
