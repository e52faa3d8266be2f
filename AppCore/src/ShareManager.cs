/*
 * Reads the sharer id from the launch URL at Start and builds share URLs that carry the current
 * user's id and a share type.
 */
using Common;
using Network;
using UnityEngine;

namespace AppCore
{
    // 分享码(来自打开应用的分享链接)
    public class ShareCode
    {
        // 分享者的用户ID
        public int SharerId { get; set; }
    }

    // 分享管理器
    public class ShareManager : Singleton<ShareManager>
    {
        private const string KeySharer = "sharer";
        private const string KeyType = "type";

        // 打开应用的分享链接中的分享码(不是从分享链接打开时为null)
        public ShareCode Code { get; private set; }

        public void Start()
        {
            Code = null;
            var url = Application.absoluteURL;
            var index = string.IsNullOrEmpty(url) ? -1 : url.IndexOf('?');
            // Code is set only when the URL has a '?', its query has a sharer value, and that
            // value parses as an int. The type value is not read back here.
            if(index >= 0 && WebParams.Parse(url.Substring(index + 1), true).TryGetValue(KeySharer, out var sharer) && int.TryParse(sharer, out var sharerId))
                Code = new ShareCode() { SharerId = sharerId };
        }
        public void Stop()
        {
            Code = null;
        }

        // 生成分享链接: 安装包地址带上分享者ID与跳转类型
        public string MakeShareUrl(ShareType type)
        {
            var url = LiveController.Instance.ClientConfig.PackageUrl;
            // Uses '&' when PackageUrl already has a query and '?' otherwise, then appends
            // sharer=<MyUserId>&type=<ShareType as int>.
            return string.Format("{0}{1}{2}={3}&{4}={5}", url, url.Contains("?") ? "&" : "?", KeySharer, PlayerManager.MyUserId, KeyType, (int)type);
        }
    }
}
