// Stand-in for the game server: the player's own exchanges (profile, profile edits, missions, complaints, settings, recommended players) and world notices.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;
using Models;
using Models.Msgs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>The award of a mission of Mission.json.</summary>
    public class MissionAward
    {
        public int Coin;
        public int Diamond;
    }

    /// <summary>A complaint, an advice or a bug report (target 0) as it was received.</summary>
    public class Complaint
    {
        public int UserId;
        public int TargetId;
        public ComplainReason Reason;
        public string Remark;
        public DateTime Time;
    }

    public partial class World
    {
        /// <summary>Mission.json: the missions a role is given at enter game, by name.</summary>
        public Dictionary<string, MissionAward> Missions = new Dictionary<string, MissionAward>();
        public readonly List<Complaint> Complaints = new List<Complaint>();

        /// <summary>Pushes a world notice to every online player.</summary>
        public int Notice(WorldNotificationType type, string content)
        {
            var sessions = Online.Values.Where(s => s.Player != null).ToList();
            foreach (var s in sessions)
            {
                s.Send(new ReceiveWorldNotificationMsg { Type = type, Content = content, AddTime = DateTime.Now });
            }
            return sessions.Count;
        }
    }

    public class PlayerHandlers
    {
        private const int MaxSignatureLength = 30;
        private const int MinAge = 1;
        private const int MaxAge = 100;
        private const int MaxRecommendPlayers = 10;

        private readonly Server _server;
        private World World => _server.World;

        /// <param name="configDir">UI/Resources/Config: Mission.json.</param>
        public PlayerHandlers(Server server, string configDir)
        {
            _server = server;
            string missions = Path.Combine(configDir, ConfigConsts.Mission);
            if (File.Exists(missions))
            {
                World.Missions = JsonConvert.DeserializeObject<Dictionary<string, MissionAward>>(File.ReadAllText(missions));
            }

            World.OnEnterGame += GiveMissions;
            World.OnRoleCreated += GiveMissions;
            var agent = server.Agent;
            agent.On<GetPlayerInfoReqMsg>(GetPlayerInfo);
            agent.On<ModifyNickNameReqMsg>((s, m) => s.Send(new ModifyNickNameRspMsg { ErrorCode = ModifyNickName(s, m.NickName) }));
            agent.On<ModifySexReqMsg>((s, m) => s.Send(new ModifySexRspMsg { ErrorCode = ModifySex(s, m.Sex) }));
            agent.On<ModifyAgeReqMsg>((s, m) => s.Send(new ModifyAgeRspMsg { ErrorCode = ModifyAge(s, m.Age) }));
            agent.On<ModifySignatureReqMsg>((s, m) => s.Send(new ModifySignatureRspMsg { ErrorCode = ModifySignature(s, m.Signature) }));
            agent.On<ModifyHeadIconReqMsg>((s, m) => s.Send(new ModifyHeadIconRspMsg { ErrorCode = ModifyHeadIcon(s, m.HeadIcon) }));
            agent.On<TakeMissionReqMsg>((s, m) => s.Send(new TakeMissionRspMsg { ErrorCode = TakeMission(s, m.Name), Name = m.Name }));
            agent.On<ComplainReqMsg>((s, m) => s.Send(new ComplainRspMsg { ErrorCode = Complain(s, m), TargetId = m.TargetId, Reason = m.Reason }));
            agent.On<ModifyEnabledGeoLocationReqMsg>((s, m) => s.Send(new ModifyEnabledGeoLocationRspMsg { ErrorCode = ModifyEnabledGeoLocation(s, m.EnabledGeoLocation) }));
            agent.On<ModifySettingsReqMsg>((s, m) => s.Send(new ModifySettingsRspMsg { ErrorCode = ModifySettings(s, m.Settings) }));
            agent.On<GetRecommendPlayerInfosReqMsg>(GetRecommendPlayerInfos);
        }

        private void GetPlayerInfo(Session s, GetPlayerInfoReqMsg m)
        {
            bool found = World.Players.TryGetValue(m.UserId, out var player);
            s.Send(new GetPlayerInfoRspMsg { ErrorCode = found ? EC.Success : EC.RoleNotExists, PlayerInfo = found ? World.InfoOf(player.UserId) : null });
        }

        /// <summary>The role's free modification first, then the diamonds of Misc.DiamondOfModifyNickName.</summary>
        private int ModifyNickName(Session s, string nickName)
        {
            var player = s.Player;
            string name = nickName?.Trim() ?? "";
            int error = player == null ? EC.RoleNotExists : World.CheckNickName(name);
            if (error == EC.Success && player.FreeModifyTimesOfNickName <= 0 && player.Diamond < World.Misc.DiamondOfModifyNickName)
            {
                error = EC.DiamondNotEnough;
            }
            if (error != EC.Success)
            {
                return error;
            }
            if (player.FreeModifyTimesOfNickName > 0)
            {
                Set(s, "FreeModifyTimesOfNickName", player.FreeModifyTimesOfNickName - 1);
            }
            else
            {
                Set(s, "Diamond", player.Diamond - World.Misc.DiamondOfModifyNickName);
            }
            Set(s, "NickName", name);
            Changed(s);
            return EC.Success;
        }

        private int ModifySex(Session s, Sex sex)
        {
            int error = s.Player == null ? EC.RoleNotExists : sex == Sex.Male || sex == Sex.Female ? EC.Success : EC.InvalidArg;
            if (error == EC.Success && s.Player.Sex != sex)
            {
                Set(s, "Sex", sex);
                Changed(s);
            }
            return error;
        }

        /// <summary>1 to 100, the ages UIModifyPlayerInfoView offers.</summary>
        private int ModifyAge(Session s, int age)
        {
            int error = s.Player == null ? EC.RoleNotExists : age >= MinAge && age <= MaxAge ? EC.Success : EC.InvalidArg;
            if (error == EC.Success && s.Player.Age != age)
            {
                Set(s, "Age", age);
                Changed(s);
            }
            return error;
        }

        /// <summary>Up to 30 characters with no illegal word, once the score and division of Misc are reached.</summary>
        private int ModifySignature(Session s, string signature)
        {
            var player = s.Player;
            signature = signature ?? "";
            int error = player == null ? EC.RoleNotExists
                : player.Score < World.Misc.ScoreOfModifySignature ? EC.ScoreNotEnough
                : player.DivisionExp < World.Misc.DivisionExpOfModifySignature ? EC.DivisionExpNotEnough
                : signature.Length > MaxSignatureLength || World.Words.ContainsAny(signature) ? EC.InvalidArg
                : EC.Success;
            if (error == EC.Success)
            {
                Set(s, "Signature", signature);
                Changed(s);
            }
            return error;
        }

        /// <summary>One of HeadIcons.json.</summary>
        private int ModifyHeadIcon(Session s, string headIcon)
        {
            int error = s.Player == null ? EC.RoleNotExists : World.HeadIcons.Contains(headIcon) ? EC.Success : EC.InvalidArg;
            if (error == EC.Success)
            {
                Set(s, "HeadIcon", headIcon);
                Changed(s);
            }
            return error;
        }

        /// <summary>
        /// Entering the game finishes the missions of Mission.json (a login award): a missing one, or one past its reset
        /// time, starts again until the next midnight. Every mission goes to the client as a dictionary add under a new
        /// sync id, so the client can follow its later changes.
        /// </summary>
        private void GiveMissions(Session s)
        {
            var player = s.Player;
            foreach (var name in World.Missions.Keys)
            {
                if (!player.Missions.TryGetValue(name, out var mission) || mission.ResetTime <= DateTime.Now)
                {
                    mission = new Mission { UserId = player.UserId, MissionName = name, State = MissionState.Finished, Progress = 1, ResetTime = DateTime.Today.AddDays(1) };
                    player.Missions[name] = mission;
                }
                mission.SyncId = World.NewSyncId();
                ClientSync.StrKeyAdd(s, player, "Missions", name, mission);
            }
        }

        /// <summary>A finished mission gives its award once.</summary>
        private int TakeMission(Session s, string name)
        {
            var player = s.Player;
            Mission mission = null;
            int error = player == null ? EC.RoleNotExists
                : name == null || !World.Missions.ContainsKey(name) || !player.Missions.TryGetValue(name, out mission) ? EC.InvalidArg
                : mission.State == MissionState.Taked ? EC.MissionTaked
                : mission.State != MissionState.Finished ? EC.MissionUnfinished
                : EC.Success;
            if (error == EC.Success)
            {
                var award = World.Missions[name];
                mission.State = MissionState.Taked;
                ClientSync.Update(s, mission, "State", mission.State);
                Set(s, "Coin", player.Coin + award.Coin);
                Set(s, "Diamond", player.Diamond + award.Diamond);
                Logger.Instance.LogInfo("mission {0} taken by {1}: {2} coin, {3} diamond", name, player.UserId, award.Coin, award.Diamond);
            }
            return error;
        }

        /// <summary>Target 0 is an advice or a bug report; one of them per Misc.ComplainCd seconds.</summary>
        private int Complain(Session s, ComplainReqMsg m)
        {
            var player = s.Player;
            int error = player == null ? EC.RoleNotExists
                : player.ComplainCdExpiredTime > DateTime.Now ? EC.ComplainCding
                : m.TargetId != 0 && !World.Players.ContainsKey(m.TargetId) || m.TargetId == player.UserId ? EC.InvalidArg
                : EC.Success;
            if (error == EC.Success)
            {
                World.Complaints.Add(new Complaint { UserId = player.UserId, TargetId = m.TargetId, Reason = m.Reason, Remark = m.Remark, Time = DateTime.Now });
                player.ComplainCdExpiredTime = DateTime.Now.AddSeconds(World.Misc.ComplainCd);
                Logger.Instance.LogInfo("complaint from {0} about {1} ({2}): {3}", player.UserId, m.TargetId, m.Reason, m.Remark);
            }
            return error;
        }

        private int ModifyEnabledGeoLocation(Session s, bool enabled)
        {
            if (s.Player == null)
            {
                return EC.RoleNotExists;
            }
            Set(s, "EnabledGeoLocation", enabled);
            return EC.Success;
        }

        /// <summary>The client's settings object as JSON (PlayerSettings.Save).</summary>
        private int ModifySettings(Session s, string settings)
        {
            if (s.Player == null)
            {
                return EC.RoleNotExists;
            }
            try
            {
                JObject.Parse(settings ?? "");
            }
            catch (JsonReaderException)
            {
                return EC.InvalidArg;
            }
            Set(s, "Settings", settings);
            return EC.Success;
        }

        /// <summary>Other roles, online ones first.</summary>
        private void GetRecommendPlayerInfos(Session s, GetRecommendPlayerInfosReqMsg m)
        {
            if (s.Player == null)
            {
                s.Send(new GetRecommendPlayerInfosRspMsg { ErrorCode = EC.RoleNotExists, PlayerInfos = new List<PlayerInfo>() });
                return;
            }
            var infos = World.Players.Values.Where(p => p.UserId != s.Player.UserId).Select(p => World.InfoOf(p.UserId))
                .OrderByDescending(i => i.IsOnline).Take(MaxRecommendPlayers).ToList();
            s.Send(new GetRecommendPlayerInfosRspMsg { ErrorCode = EC.Success, PlayerInfos = infos });
        }

        /// <summary>Sets a property of the session's player and pushes it to the client.</summary>
        private static void Set(Session s, string property, object value)
        {
            typeof(Player).GetProperty(property).SetValue(s.Player, value);
            ClientSync.Update(s, s.Player, property, value);
        }

        private void Changed(Session s)
        {
            Logger.Instance.LogInfo("player {0} info changed: {1}, {2}, {3}, {4}, {5}", s.Player.UserId, s.Player.NickName, s.Player.HeadIcon, s.Player.Sex, s.Player.Age, s.Player.Signature);
            World.OnPlayerInfoChanged?.Invoke(s.Player);
        }
    }
}
