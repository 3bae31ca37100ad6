/*
 * A plain data holder for a notification's ID, duration in seconds and duration name.
 */
using UnityEngine;


	public class Notification
	{
		public int Id {
			get;
			set;
		}
		public int DurationSec {
			get;
			set;
		}
		public string DurationName {
			get;
			set;
		}
		
	
}
