/*
 * Carries what a popup shows: a type code, a title and a text. It also holds either an auto-close
 * time with a callback, or up to two buttons, each with a label, a close flag and a callback. The
 * constructors chain to the three-field one, so any field a constructor does not take stays null,
 * false or 0. The classes after it hold the type codes.
 */
using System;

/// <summary>
/// 弹窗消息内容
/// </summary>
public class WarnningMessage
{
    public int type;
    public string title;
    public string msg;
    //自动关闭时间 0为不自动关闭
    public float second;
    public Action callback;
    public string text1;
    public bool close1;
    public Action cb1;
    public string text2;
    public bool close2;
    public Action cb2;

    public WarnningMessage(int type, string title, string msg)
    {
        this.type = type;
        this.title = title;
        this.msg = msg;
    }

    public WarnningMessage(int type, string title, string msg, float second, Action callback) : this(type, title, msg)
    {
        this.second = second;
        this.callback = callback;
    }

    public WarnningMessage(int type, string title, string msg, string text1, bool close1, Action cb1) : this(type, title, msg)
    {
        this.text1 = text1;
        this.close1 = close1;
        this.cb1 = cb1;
    }

    /// <summary>
    /// Chains through the one-button constructor, so button 1 is filled the same way as when only
    /// one button is given.
    /// </summary>
    public WarnningMessage(int type, string title, string msg, string text1, bool close1, Action cb1, string text2, bool close2, Action cb2) : this(type, title, msg, text1, close1, cb1)
    {
        this.text2 = text2;
        this.close2 = close2;
        this.cb2 = cb2;
    }
}

#region 弹窗样式
public class MessageType
{
    public const int Tips = 0;
    public const int Confirm = 1;
}

public class EnumMsgType
{
    public const int Warning = 2;
}

public class PromptWindowType
{
    public const int WARN = 2;
    public const int ERROR = 3;
}

public class MsgTransfer
{
    public enum MsgType
    {
        JuSt_Font = 0
    }
}

public enum WindowStyle
{
    Dialog = 1
}

public class MessageWindowType
{
    public const int MESSAGE_ONE_BTNS = 1;
}
#endregion
