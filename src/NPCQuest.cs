using UnityEngine;

// Additional class for Quest NPC - Additional Animations
public class NPCQuest : NPC {
		
		/// <summary>
		/// Default does nothing; subclasses supply the behavior.
		/// </summary>
		public virtual void GiveChallenge(int areaID){

		}

		public virtual void AcceptChallenge(string obj){
			
		}	
}
