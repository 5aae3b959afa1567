// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the player on this device, who signs in
// through Authenticate and answers through the callback.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
