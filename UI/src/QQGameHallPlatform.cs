/*
 * Game-hall platform. Init parses the launch parameters and passes PROCPARA to QQGameHall, so Init
 * must run before Login or AuthenticateRealName read Id and Key. Uninit shuts the hall down.
 */
using Common;
using AppCore;
using AppCore.Controllers;
using UnityEngine;

[Platform(PlatformDefine.QQGAMEHALL, true, true, false)]
public class QQGameHallPlatform : IPlatform
{
    public int Id { get; set; }
    public bool IsThirdLogin { get; set; }
    public bool IsQuietAuthenticateRealName { get; set; }
    public bool EnabledGuestRegist { get; set; }

    public void Init()
    {
        QQGameHallOpenParams.Init();
        QQGameHall.Init(QQGameHallOpenParams.ProcPara);
    }

    public void Uninit()
    {
        QQGameHall.Uninit();
    }

    public int Login(string account, string password)
    {
        // Ignores the entered account and password. It sends the launch Id as the account, an
        // empty password, and the launch Key as the third argument.
        return Singleton<AuthController>.Instance.Login(QQGameHallOpenParams.Id, string.Empty, QQGameHallOpenParams.Key);
    }

   /// <summary>
   /// QQ游戏大厅平台,若是静默认证实名制，则使用openID和openKey认证实名制
   /// </summary>
   /// <param name="name">真实姓名</param>
   /// <param name="idCard">身份证号</param>
    public int AuthenticateRealName(string name = "", string idCard = "")
    {
        if (IsQuietAuthenticateRealName)
        {
            name = QQGameHallOpenParams.Id;
            idCard = QQGameHallOpenParams.Key;
        }
        // Outside quiet mode, the caller's name and ID are sent as given.
        return Singleton<AuthController>.Instance.AuthenticateRealName(name, idCard);
    }
}
