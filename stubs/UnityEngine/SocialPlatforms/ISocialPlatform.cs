// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform (Unity engine core): the namespace a file imports; no member is called.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}
