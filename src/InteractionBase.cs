/*
 * Holds inspector-set data for one interaction: its name, shown state and time, background and
 * voice audio, and quiz settings with text or image options. It is a LuaBehaviour exposed to Lua
 * and has no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class InteractionBase : LuaBehaviour
{
    public string InteractionName = "Interaction";
    public bool isShowed;
    public float showTime;

    public AudioClip BgAudio;
    public bool IsQuizInteraction;
    public AudioClip Audio;
    public bool isQuizImage;
    public Sprite QuizImage;

    public string QuizContent = string.Empty;
    public int CorrectIndex = 1;
    public bool IsImageChoice;
    public bool IsSingleChoose = true;

    [SerializeField] public List<string> QuizOptions = new List<string>();

    [SerializeField] public List<Sprite> ImageItems = new List<Sprite>();
}
