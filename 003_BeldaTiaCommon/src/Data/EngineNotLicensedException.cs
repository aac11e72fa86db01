/*
 * Serializable exception carrying only a message, passed unchanged to the base Exception.
 */
using System;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.Common.Data
{
	[Serializable]
	public class EngineNotLicensedException : Exception
	{
		public EngineNotLicensedException(string message)
			: base( message )
		{
		}
	}
}
