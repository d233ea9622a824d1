// The start (the host's part): registers every scene and prefab with the engine stand-in.
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		RegisterMenu();
		RegisterPlay();
		RegisterShowcase();
		RegisterCat();
	}

	// The audio singleton every scene holds; in a later scene the copy destroys itself, the first one lives on.
	public static GameObject SoundManagerObject()
	{
		GameObject go = Build.Obj("SoundManager");
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.isDualSound = true;
		sound.menuBGSound = Build.Clip("menuBG");
		sound.gamePlayBGSound = Build.Clip("gamePlayBG");
		sound.buttonClickSound = Build.Clip("buttonClick");
		sound.questCompletionSound = Build.Clip("questCompletion");
		sound.questFailSound = Build.Clip("questFail");
		sound.levelUpSound = Build.Clip("levelUp");
		sound.upgradeSound = Build.Clip("upgrade");
		sound.nightBGSound = Build.Clip("nightBG");
		sound.thunderSound = Build.Clip("thunder");
		sound.rainSound = Build.Clip("rain");
		sound.meow = Build.Clip("meow");
		sound.eat = Build.Clip("eat");
		sound.playerRunSound = Build.Clip("playerRun");
		sound.attackSound = Build.Clip("attack");
		sound.waterSplashSound = Build.Clip("waterSplash");
		sound.hitSound = Build.Clip("hit");
		sound.man = Build.Clip("man");
		sound.boy = Build.Clip("boy");
		sound.girl = Build.Clip("girl");
		sound.enemyYell = Build.Clip("enemyYell");
		sound.coin1 = Build.Clip("coin1");
		sound.coin2 = Build.Clip("coin2");
		sound.coin3 = Build.Clip("coin3");
		sound.gem = Build.Clip("gem");
		sound.decorationProp = Build.Clip("decorationProp");
		sound.challengeArea = Build.Clip("challengeArea");
		// One source each, so muting effects leaves music and rain playing.
		sound.gamePlayEffectsSource = Build.Source(Build.Obj("Effects", go));
		sound.BackgroundSoundSource = Build.Source(Build.Obj("Music", go));
		sound.rainthunderSoundSource = Build.Source(Build.Obj("RainSound", go));
		return go;
	}
}
