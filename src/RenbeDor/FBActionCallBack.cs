/*
 * Holds whether a Facebook action succeeded, in a settable success flag.
 */
using UnityEngine;

namespace RenbeDor
{
	public class FBActionCallBack{
		
		public bool success{get;set;}
	}
	
}
