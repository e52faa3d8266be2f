// Stand-in for the game server: mail (welcome mail for a new role, read, take attachments, delete).
using System;
using Common;
using Models;
using Models.Msgs;

namespace GameServer
{
    public partial class World
    {
        private const int MailValidityDays = 30;

        /// <summary>Puts a new unread mail in the player's mailbox and hands it to the client (IntKey dictionary add on Mails).</summary>
        public Mail SendMail(Session s, string title, string content, int coin, int diamond)
        {
            var player = s.Player;
            var now = DateTime.Now;
            var mail = new Mail
            {
                SyncId = NewSyncId(),
                UserId = player.UserId,
                MailId = ++player.LastMailId,
                Title = title,
                Content = content,
                ReceiveTime = now,
                ExpiredTime = now.AddDays(MailValidityDays),
                Coin = coin,
                Diamond = diamond,
                State = MailState.Unread,
            };
            player.Mails.Add(mail.MailId, mail);
            ClientSync.IntKeyAdd(s, player, nameof(Player.Mails), mail.MailId, mail);
            return mail;
        }
    }

    public class MailHandlers
    {
        private const int WelcomeCoin = 200;
        private const int WelcomeDiamond = 20;

        private readonly Server _server;
        private World World => _server.World;

        public MailHandlers(Server server)
        {
            _server = server;
            var agent = server.Agent;
            World.OnRoleCreated += s => World.SendMail(s, "欢迎来到游戏", "感谢你的加入，附件是给你的见面礼，祝你玩得开心！", WelcomeCoin, WelcomeDiamond);
            World.OnEnterGame += ResendMails;
            agent.On<ReadMailReqMsg>((s, m) => s.Send(new ReadMailRspMsg { ErrorCode = s.Player == null ? EC.RoleNotExists : ReadMail(s, m.MailId), MailId = m.MailId }));
            agent.On<TakeMailAttachmentsReqMsg>((s, m) => s.Send(new TakeMailAttachmentsRspMsg { ErrorCode = s.Player == null ? EC.RoleNotExists : TakeMailAttachments(s, m.MailId), MailId = m.MailId }));
            agent.On<RemoveMailReqMsg>((s, m) => s.Send(new RemoveMailRspMsg { ErrorCode = s.Player == null ? EC.RoleNotExists : RemoveMail(s, m.MailId), MailId = m.MailId }));
        }

        /// <summary>
        /// The mails in EnterGameRspMsg's player are not registered on the client by their SyncId;
        /// handing each one again under a new sync id (the client may still hold the old one from before a reconnect)
        /// lets later state changes reach them.
        /// </summary>
        private void ResendMails(Session s)
        {
            foreach (var mail in s.Player.Mails.Values)
            {
                mail.SyncId = World.NewSyncId();
                ClientSync.IntKeyAdd(s, s.Player, nameof(Player.Mails), mail.MailId, mail);
            }
        }

        private int ReadMail(Session s, int mailId)
        {
            if (!s.Player.Mails.TryGetValue(mailId, out var mail))
            {
                return EC.MailNotExists;
            }
            if (mail.State == MailState.Unread)
            {
                SetState(s, mail, MailState.Read);
            }
            return EC.Success;
        }

        /// <summary>Coin and diamond go to the player once; the mail is then HasTaken.</summary>
        private int TakeMailAttachments(Session s, int mailId)
        {
            var player = s.Player;
            if (!player.Mails.TryGetValue(mailId, out var mail))
            {
                return EC.MailNotExists;
            }
            if (mail.State == MailState.HasTaken)
            {
                return EC.MailAttachmentsTaken;
            }
            if (mail.Coin <= 0 && mail.Diamond <= 0)
            {
                return EC.InvalidOperation;
            }
            if (mail.Coin > 0)
            {
                player.Coin += mail.Coin;
                ClientSync.Update(s, player, nameof(Player.Coin), player.Coin);
            }
            if (mail.Diamond > 0)
            {
                player.Diamond += mail.Diamond;
                ClientSync.Update(s, player, nameof(Player.Diamond), player.Diamond);
            }
            SetState(s, mail, MailState.HasTaken);
            Logger.Instance.LogInfo("mail {0} of {1}: took {2} coin, {3} diamond", mail.MailId, player.UserId, mail.Coin, mail.Diamond);
            return EC.Success;
        }

        private int RemoveMail(Session s, int mailId)
        {
            var player = s.Player;
            if (!player.Mails.TryGetValue(mailId, out var mail))
            {
                return EC.MailNotExists;
            }
            player.Mails.Remove(mailId);
            ClientSync.IntKeyRemove(s, player, nameof(Player.Mails), mailId, mail);
            return EC.Success;
        }

        private static void SetState(Session s, Mail mail, MailState state)
        {
            mail.State = state;
            ClientSync.Update(s, mail, nameof(Mail.State), (int)state);
        }
    }
}
