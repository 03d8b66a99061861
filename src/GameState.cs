/*
 * Tracks a game state flag: OnStart sets it to 1, and every other lifecycle call, including
 * Unity's OnDestroy message, resets it to -1, its starting value.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

    internal int gameState = -1;

    public int GetGameState()
    {
        return gameState;
    } 

    //游戏开始
    public void OnStart()
    {
        gameState = 1;
    }
    //游戏中断-切换游戏或切换桌面
    //用于处理游戏中断
    public void OnPause()
    {
        gameState = -1;
    }
    //游戏恢复-切换游戏或切换桌面结束
    //用于处理游戏恢复
    public void OnResume()
    {
        gameState = -1;
    }
    //游戏结束--系统杀进程等
    //用于释放游戏资源
    public void OnDestroy()
    {
        gameState = -1;
    }
    //游戏关闭-退出游戏
    //用于关闭游戏
    public void OnStop()
    {
        gameState = -1;
    } 
}
