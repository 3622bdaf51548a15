/*
 * Declares fields for a symmetric algorithm and its key, which the empty constructor leaves unset.
 */
using System;
using System.Security.Cryptography;

namespace ALVOVIA.Common
{
	public class SymmetricEncryptUtility
	{
		private SymmetricAlgorithm mobjCryptoService;
		private String Key;
		
		public SymmetricEncryptUtility()
		{
		}
	}
}
