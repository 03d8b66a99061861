/*
 * Stores per-object ease and show/hide direction settings and exposes them through getters; Awake
 * does nothing.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 游戏动画效果
/// </summary>
public class gdk_dotween : MonoBehaviour
{
    /// <summary>
    /// HideInInspector with SerializeField keeps these values saved with the object while leaving
    /// them out of the default Inspector; the class itself offers no setters.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    [Tooltip("显示缓冲动画")]
    private Ease showEase;
    [HideInInspector]
    [SerializeField]
    [Tooltip("隐藏缓冲动画")]
    private Ease hideEase;

    [HideInInspector]
    [SerializeField]
    [Tooltip("显示类型")]
    private gdk_dotween_type showType = gdk_dotween_type.LEFT;
    [HideInInspector]
    [SerializeField]
    [Tooltip("隐藏类型")]
    private gdk_dotween_type hideType = gdk_dotween_type.LEFT;

    //获得进出场动画类型
    public gdk_dotween_type getShowType()
    {
        return showType;
    }

    public gdk_dotween_type getHideType()
    {
        return hideType;
    }

    //获得动画缓冲类型
    public Ease getShowEase()
    {
        return showEase;
    }

    public Ease getHideEase()
    {
        return hideEase;
    }

    public void Awake()
    {
        
    }
}
