using UnityEngine;

namespace Game
{
	[System.Serializable]
	public class Team
	{
		public string Name = "Команда 1";
		public Color Colour;
		public Teams AssociatedWith;
		public Teams[] Friends;
	}

	public class game_Parameters : MonoBehaviour
	{
		/// <summary>
		/// Each team is defined and has a set of rules defining it's relationships with other teams.
		/// </summary>
		public Team[] GameTeams;
		public GameObject GamePlayer;

		void Start()
		{
			GamePlayer = GameObject.Find("Player").gameObject;
		}

		/// <summary>
		/// Checks whether the target counts as a friend of the requester.
		/// </summary>
		/// <param name="Requester">Requester.</param>
		/// <param name="Target">Target.</param>
		public bool HaveInFriends(GameObject Requester, GameObject Target)
		{
			// Static objects and the requester itself always count as friends.
			if (Target.tag == "StaticObject" || Requester == Target)
			{
				return true;
			}

			Teams RequesterClan = Requester.GetComponent<object_Parameters>().ObjectTeam;
			Teams TargetClan = Target.GetComponent<object_Parameters>().ObjectTeam;

			// Only the first Team whose AssociatedWith matches the requester is checked. A team
			// missing from GameTeams has no friends, and a team is not its own friend unless
			// listed in Friends.
			foreach(Team t in GameTeams)
			{
				if (t.AssociatedWith == RequesterClan)
				{
					foreach(Teams friendTeam in t.Friends)
					{
						if (friendTeam == TargetClan)
						{
							return true;
						}
					}
					return false;
				}
			}

			return false;
		}
	}
}
