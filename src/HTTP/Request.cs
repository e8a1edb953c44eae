/*
 * Declares a parameterless change-notification delegate and a three-stage request state numbered
 * from zero.
 */
using UnityEngine;
using Ionic.Zlib;

namespace HTTP
{
	public delegate void ContentsChangedDelegate();
	
	public enum RequestState : int { Waiting = 0, Reading, Done }	
}
