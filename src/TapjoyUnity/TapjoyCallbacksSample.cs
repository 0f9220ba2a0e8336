/*
 * Provides a runtime-callbacks subclass whose GetFyberUserId override returns an empty string.
 */
using UnityEngine;

namespace TapjoyUnity
{
		/// <summary>
		/// Example Callbacks implementation.
		/// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
			
			public TapjoyCallbacksSample()
			{
			}
			
			public override string GetFyberUserId()
			{
				return string.Empty;
			}
    }
}
