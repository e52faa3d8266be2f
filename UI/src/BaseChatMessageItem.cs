/*
 * Abstract Unity component whose subclasses redraw themselves from one chat message.
 */
using Models;
using UnityEngine;

public abstract class BaseChatMessageItem : MonoBehaviour
{
    public abstract void RefreshMessage(ChatMessage msg);
}
