/*
 * Tests of the game's background behaviour. Each test starts the menu with Game.Start or a level
 * with Game.StartLevel, then advances simulated time with Host.Run. It then checks transforms,
 * animator integers, material offsets, UI colours, active flags and audio sources, all found by
 * name through Game.Find. Speeds are checked as distances over a known span of time, so a changed
 * rate or delay in the scripts fails an equality or a range.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AmbientTests
{
	static int Anim(string name, string parameter) => Game.Find(name).GetComponent<Animator>().GetInteger(parameter);

	[Fact]
	public void Ambient_PeopleWaterAndFloatingLogMoveInFreeRoam()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		Transform person = Game.Find("Person").transform;
		Material water = Game.Find("Water").GetComponent<Renderer>().material;
		float z = person.position.z, offset = water.GetTextureOffset("_MainTex").y;
		// After 0.7 s, the 1.75 asserted below means the person walks 2.5 units a second along z.
		// The 0.35 offset means the water texture scrolls 0.5 a second in v.
		Host.Run(0.7f);
		Assert.Equal(z + 1.75f, person.position.z, 2);
		Assert.Equal((1, 0), (Anim("Person", "BehaviourType"), Anim("Person", "DynamicBehaviourType")));
		Assert.Equal((2, 1), (Anim("Bench", "BehaviourType"), Anim("Bench", "SittingBehaviourType")));
		Assert.Equal(offset + 0.35f, water.GetTextureOffset("_MainTex").y, 2);
		Assert.InRange(Game.Find("FloatingLog").transform.localEulerAngles.x, 2f, 5f);
	}

	[Fact]
	public void Ambient_MenuHintTweenCameraBlurAndDogsIntro()
	{
		Game.Start();
		Transform hint = Game.Find("PlayHint").transform, camera = Game.Find("MenuCamera").transform;
		Image blur = Game.Find("Blur").GetComponent<Image>();
		// The hint's scale is between 0.75 and 0.8 after 0.24 s and between 0.95 and 1 after 0.48
		// s, so the tween is still growing between the two checks.
		Host.Run(0.24f);
		Assert.InRange(hint.localScale.x, 0.75f, 0.8f);
		Assert.True(Game.Active("GS") && Game.Active("SD") && Game.Active("DAL") && Game.Active("MenuParticle"));
		Host.Run(0.24f);
		Assert.InRange(hint.localScale.x, 0.95f, 1f);
		Host.Run(0.5f);
		Assert.Equal(0f, blur.color.a);
		Assert.InRange((camera.position - new Vector3(0, 2, -10)).magnitude, 3f, 5f);
		Host.Run(2.5f);
		Assert.Equal(0.6f, blur.color.a, 3);
		Assert.Equal(2.2f, Game.Find("GS").transform.localScale.x, 3);
		Assert.Equal(2f, Game.Find("SD").transform.localScale.y, 3);
		// Vector3 has no Equals override here, so the struct's default equality compares the three
		// floats exactly, with no tolerance.
		Assert.Equal(new Vector3(-4.3f, -6.72f, 2.02f), Game.Find("DAL").transform.position);

		// The arrow starts at local x = 10. After 0.2 s with a move value of 20 it must be between
		// 15 and 30, while y stays 0, so InsAnimations moves it along x only.
		GameObject panel = new GameObject("Panel", typeof(RectTransform)), arrow = new GameObject("Arrow", typeof(RectTransform));
		panel.transform.position = new Vector3(640, 360, 0);
		arrow.transform.parent = panel.transform;
		arrow.transform.localPosition = new Vector3(10, 0, 0);
		InsAnimations moving = arrow.AddComponent<InsAnimations>();
		moving._bIsMovingX = true;
		moving._fMoveVal = 20;
		Host.Run(0.2f);
		Assert.InRange(arrow.transform.localPosition.x, 15f, 30f);
		Assert.Equal(0f, arrow.transform.localPosition.y);
	}

	[Fact]
	public void Ambient_AccessoryPanelsAndMenuIdleEvents()
	{
		Game.Start();
		Host.Run(0.1f);
		// The Hat panel is still off 0.4 s after EnableUpgrades and on by 0.9 s, with the base
		// scaled to one. Switching to Tie swaps the panels at once.
		Game.Send("UpgradesHandler", "EnableUpgrades", "Hat");
		Host.Run(0.4f);
		Assert.False(Game.Active("Hats"));
		Host.Run(0.5f);
		Assert.True(Game.Active("Hats"));
		Assert.Equal(Vector3.one, Game.Find("UpgradesBase").transform.localScale);
		Game.Send("UpgradesHandler", "EnableUpgrades", "Tie");
		Assert.False(Game.Active("Hats"));
		Assert.True(Game.Active("Ties"));
		Game.Send("UpgradesHandler", "DisbaleUpgrades");
		Host.Run(0.6f);
		Assert.False(Game.Active("Ties"));
		Assert.Equal(Vector3.zero, Game.Find("UpgradesBase").transform.localScale);

		Animator cat = Game.Find("MenuAnimationController").GetComponent<Animator>();
		HashSet<int> poses = new HashSet<int>();
		for (int i = 0; i < 40; i++)
		{
			// IdlePos is reset to -1 before each call, so every read shows what that call set. The
			// set must equal {0, 1, 2}: every pick is one of these, and each turns up at least
			// once in 40 calls.
			cat.SetInteger("IdlePos", -1);
			Game.Send("MenuAnimationController", "SelectNextIdleEvent");
			poses.Add(cat.GetInteger("IdlePos"));
		}
		Assert.Equal(new HashSet<int> { 0, 1, 2 }, poses);
	}

	[Fact]
	public void Ambient_CoinAndScratchPoleParticles()
	{
		Game.StartLevel(1, "RiverSide_FreeRoam");
		LevelManager.Instance.ShowCoinParticle(new Vector3(1, 0, 2));
		LevelManager.Instance.ShowScratchPoleParticle(new Vector3(3, 0, 4));
		Assert.Equal(new Vector3(1, 0, 2), Game.Find("CoinParticle(Clone)").transform.position);
		Assert.Equal(new Vector3(3, 0.25f, 4), Game.Find("ScratchPoleParticle(Clone)").transform.position);
		Host.Run(2.1f);
		Assert.False(Game.Active("ScratchPoleParticle(Clone)"));
		Assert.True(Game.Active("CoinParticle(Clone)"));
	}

	[Fact]
	public void SoundManager_MuteWithoutButtonAndMusicPickedByScene()
	{
		Game.Start();
		Host.Run(0.1f);
		AudioSource bg1 = Game.Find("BGSource1").GetComponent<AudioSource>(), bg2 = Game.Find("BGSource2").GetComponent<AudioSource>();
		Assert.Equal(("MenuBGSound", true, false), (bg1.clip.name, bg1.isPlaying, bg2.isPlaying));
		bg2.Play();
		SoundManager.Instance.SetBGSounds(2);
		Assert.False(bg1.isPlaying || bg2.isPlaying);

		PlayerPrefs.SetInt("Dog_Sounds", 1);
		foreach ((string scene, int clip) in new[] { ("RiverSide_FreeRoam", 2), ("BallCatchGameScene", 2), ("TileLevelScene", 2),
			("TrampolineGameScene", 0), ("HurdleScene", 0), ("CityLawn", 1), ("RuralScene_Zenraro", 1) })
		{
			// The volume is raised to 1 before each load because LoadScene must drop it to 0 at
			// once. One 0.02 s frame later BGSource1 plays PlayAreaN, and BGSource2 plays only in
			// the river scene.
			AudioListener.volume = 1f;
			SceneManager.LoadScene(scene);
			Assert.Equal(0f, AudioListener.volume);
			Host.Run(0.02f);
			bg1 = Game.Find("BGSource1").GetComponent<AudioSource>();
			Assert.Equal("PlayArea" + clip, bg1.clip.name);
			Assert.True(bg1.isPlaying);
			Assert.Equal(scene == "RiverSide_FreeRoam", Game.Find("BGSource2").GetComponent<AudioSource>().isPlaying);
		}
	}
}
