/*
 * Holds one listener record: a name, a target GameObject and a function name.
 */
using UnityEngine;

namespace JPush 
{
	internal class EventListener
	{
		public string name;
		public GameObject listener;
		public string function;
	}
}
