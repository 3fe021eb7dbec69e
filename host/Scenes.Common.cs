using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The assets that scripts load by path from Resources: placeholder clips, a font, a skin, particles.</summary>
		static void RegisterResources()
		{
			foreach (var clip in new[] { "PopUp", "PopDown", "PopUpLight", "PopDownLight", "BinStandUp", "BinFallDown", "RewardStarFull", "noRewardStarNoAnim" })
				Engine.RegisterResource("AnimationClips/" + clip, Build.Clip(clip, 0.25f));
			Engine.RegisterResource("Fonts/ROCKB", new Font { name = "ROCKB" });
			Engine.RegisterResource("Prefabs/GUI/Ingame/Skin2D3D", new GUISkin { name = "Skin2D3D" });
			Engine.RegisterResource("Particles/BinHitParticle", Build.Prefab(() =>
			{
				var particle = Build.Obj("BinHitParticle");
				particle.Add<ParticleEmitter>(p => p.maxEnergy = 0.5f);
				particle.Add<ReturnLongestEmitTime>();
				return particle;
			}));
		}

		/// <summary>The singleton bootstrap that every scene holds; the first one keeps the transit.</summary>
		public static SingletonBootstrap Bootstrap(MenuSetType menuToStartWith, int level = -1, int quest = -1)
		{
			return Build.Obj("SingletonBootstrap").Add<SingletonBootstrap>(b => { b.menuToStartSingletonWith = menuToStartWith; b.level = level; b.quest = quest; });
		}

		/// <summary>The sound manager with a placeholder clip for each of its sounds.</summary>
		public static SoundManager Sounds()
		{
			return Build.Obj("SoundManager").Add<SoundManager>(s =>
			{
				s.LevelAmbient = Build.Sound("LevelAmbient", 30f); s.GamestartCountdown = Build.Sound("GamestartCountdown", 3f);
				s.TossPaper = Build.Sound("TossPaper"); s.Hit_Bin = Build.Sound("Hit_Bin"); s.Lost = Build.Sound("Lost", 2f);
				s.WonQuest = Build.Sound("WonQuest", 2f); s.ButtonClick = Build.Sound("ButtonClick", 0.2f);
				s.FreeplayGameEnd = Build.Sound("FreeplayGameEnd", 5f); s.HitObjectSound = Build.Sound("HitObjectSound");
				s.LevelFan = Build.Sound("LevelFan", 10f); s.WonStar = Build.Sound("WonStar"); s.WonTrophy = Build.Sound("WonTrophy", 2f);
			});
		}

		/// <summary>The background music, kept through every scene.</summary>
		public static SingletonBackgroundMusic Music()
		{
			var go = Build.Obj("BackgroundMusic");
			go.Add<AudioSource>(a => a.clip = Build.Sound("Music", 120f));
			return go.Add<SingletonBackgroundMusic>();
		}
	}
}
