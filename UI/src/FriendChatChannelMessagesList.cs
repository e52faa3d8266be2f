/*
 * Adds nothing to the base scroll list; friend chat just gets its own component type.
 */
using AppCore;
using AppCore.Common;
using Common;
using Models;
using UnityEngine;

public class FriendChatChannelMessagesList : ChatMessagesScrollList
{

}
