/*
 * Adds a connection string and raw key bytes to the Id inherited from BaseDTO.
 */
using System;

namespace GarsaVik.DTO
{
	[Serializable]
	public class BaseConfigurationDTO: BaseDTO
	{
		public string DbConnectionString { get; set; }
		public byte[] PrivateKey { get; set; }
		public byte[] PublicKey { get; set; }
	}
}
