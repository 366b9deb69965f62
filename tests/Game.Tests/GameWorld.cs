using System;
using System.IO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>Base of the in-process rule tests: a fresh game world with a user and the ten monsters, all
    /// locked, and a data folder of its own; the engine and contexts are cleared again afterwards.</summary>
    public abstract class GameWorld : IDisposable
    {
        readonly string _oldDataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

        protected GameWorld()
        {
            Directory.SetCurrentDirectory(PlayerRun.Root);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", PlayerRun.NewDataDir());
            Host.Reset();
            Contexts.sharedInstance = new Contexts();
            Contexts.sharedInstance.game.SetUser("u1", "u1", "n", 0);
            MonsterUtils.CreateAllMonsters();
        }

        public void Dispose()
        {
            Host.Reset();
            Contexts.sharedInstance = new Contexts();
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _oldDataDir);
        }

        protected static GameEntity User => UserUtils.userEntity;

        protected static double D(BigNumber n) => n.ToDouble();
    }
}
