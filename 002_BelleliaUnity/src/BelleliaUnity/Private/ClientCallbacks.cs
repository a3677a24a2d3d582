/*
 * Handles log messages through an override of vx_callbacks.log, where every level branch does
 * nothing and any exception raised inside is caught and dropped.
 */
using System;

namespace BelleliaUnity.Private
{
	public class ClientCallbacks : vx_callbacks
	{
		public override void log(vx_log_level level, string source, string message)
		{
			try
			{
				switch (level)
				{
					case vx_log_level.log_none:
						break;

					case vx_log_level.log_error:
						break;

					case vx_log_level.log_warning:
						break;

					case vx_log_level.log_info:
						break;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
