/*
 * Sets the asset base URL, logs the start, runs the base startup, then starts the game loader.
 */
using UnityEngine;


#region 程序入口

public class Main : EmptyMain
{
    public Main()
    {
    }

    protected override void Start()
    {
        Config.res_url = "http://assets.example/zigzag_ab/";

        Log.LogGameState("Main.Start");
        base.Start();

        MM.game_loader.StartGame();
    }
}
#endregion
