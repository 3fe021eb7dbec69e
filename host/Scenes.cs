// The scenes the host can load, each built in code with only what the scripts look up and what a
// player touches, as Unity would load them from the project's scene files.
namespace Host
{
	public static partial class Scenes
	{
		static Session session;

		public static void Register(Session s)
		{
			session = s;
			RegisterResources();
			RegisterLevel();
			RegisterSwf();
			RegisterMenu();
			RegisterTutorial();
			RegisterWindRange();
		}
	}
}
