/*
 * Builds a share message from project settings and hands it to SharePlugin. The text is the format
 * for the given location, except at Result. There the Clear or Miss format is chosen by
 * CacheData.Entity.IsClear and its {0} is filled with the stage number. The tag and store URL then
 * follow on separate lines.
 */
using UnityEngine;

public class ShareManager : SingletonMonoBehaviour<ShareManager> {
    SharePlugin _sharePlugin;

    protected override void Init() {
        base.Init();
        _sharePlugin = gameObject.AddComponent<SharePlugin>();
        _sharePlugin.Init();
    }

    public void Tweet(ShareLocation location) {
        // Throws if the settings dictionary has no entry for the location.
        var formatBase = UnityProjectSetting.Entity.ShareFormatDict[location];

        if (location == ShareLocation.Result) {
            var formatForResult = UnityProjectSetting.Entity.ShareFormatDict[ShareLocation.Miss];
            if (CacheData.Entity.IsClear) {
                formatForResult = UnityProjectSetting.Entity.ShareFormatDict[ShareLocation.Clear];
            }
            formatBase = string.Format(formatForResult, CacheData.Entity.StageNo);
        }

        formatBase += "\n" + UnityProjectSetting.Entity.Tag;

        formatBase += "\n" + UnityProjectSetting.Entity.StoreURL;

        _sharePlugin.Tweet(formatBase);
    }
}
