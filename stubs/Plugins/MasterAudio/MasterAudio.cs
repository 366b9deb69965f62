// Stand-in for MasterAudio (DarkTonic.MasterAudio): generated binders only import the namespace,
// which needs one type to exist in this assembly.
namespace DarkTonic.MasterAudio
{
    public static class MasterAudio { }
}
