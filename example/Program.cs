using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// The start: builds the level's scene for a difficulty and runs the engine's loop until the song or the player is over.
public static class Program {

	public static int Main(string[] args) {

		string[] difficulties = Enum.GetNames(typeof(LevelManager.Difficulty));
		if(args.Length != 1 || !difficulties.Contains(args[0])) {
			Console.Error.WriteLine("usage: dotnet run --project example -- " + string.Join("|", difficulties));
			return 2;
		}

		LevelScene.Build(Enum.Parse<LevelManager.Difficulty>(args[0]));
		Console.WriteLine("Playing on " + args[0]);

		int bar = -1;
		while(LevelManager.gameState == LevelManager.GameState.InPlay) {

			Engine.Step();
			if(LevelManager.phrase == 28) {
				Console.WriteLine("The song is over: the player lived through all 28 phrases.");
				return 0;
			}

			if(bar != LevelManager.phrase * 4 + LevelManager.measure) {
				bar = LevelManager.phrase * 4 + LevelManager.measure;
				EnemyBullet[] bullets = Object.FindObjectsOfType<EnemyBullet>();
				Console.WriteLine($"phrase {LevelManager.phrase,2} measure {LevelManager.measure}  chord {ChordManager.currentChord.name}  "
					+ $"bass {Object.FindObjectsOfType<EnemyBass>().Length} keyboard {Object.FindObjectsOfType<EnemyKB>().Length} guitar {Object.FindObjectsOfType<EnemyGuitar>().Length}  "
					+ $"bullets {bullets.Length} (superposed {bullets.Count(b => b.gameObject.layer == LevelScene.SUPERPOSED)})");
			}
		}

		Console.WriteLine($"Game over: the player was hit in phrase {LevelManager.phrase}, measure {LevelManager.measure}, beat {LevelManager.beat}.");
		return 0;
	}
}
