using System;
using System.IO;
using System.Security.Cryptography;

namespace TorbeRo.Base.Encryption
{
	/// <summary>
	/// Encrypts what is written to it into another stream, with the algorithm and key given and the
	/// IV given or a new random one. The other stream stays open when this one is closed.
	/// </summary>
	public class EncryptingStream : CryptoStream
	{
		public EncryptingStream(Stream output, EncryptionAlgorithm algorithm, byte[] key)
			: this(output, algorithm, key, null)
		{
		}

		public EncryptingStream(Stream output, EncryptionAlgorithm algorithm, byte[] key, byte[] iv)
			: base(output, Cipher.Create(algorithm, key, ref iv, true), CryptoStreamMode.Write, true)
		{
			Algorithm = algorithm;
			IV = iv;
		}

		public EncryptionAlgorithm Algorithm { get; private set; }

		public byte[] IV { get; private set; }
	}

	/// <summary>
	/// Reads another stream decrypted, with the algorithm, key and IV it was encrypted with.
	/// </summary>
	public class DecryptingStream : CryptoStream
	{
		public DecryptingStream(Stream input, EncryptionAlgorithm algorithm, byte[] key, byte[] iv)
			: base(input, Cipher.Create(algorithm, key, ref iv, false), CryptoStreamMode.Read)
		{
		}
	}

	/// <summary>
	/// The transform of an algorithm: AES, DES and Triple DES in CBC mode with PKCS7 padding, or the
	/// RC4 stream cipher (which takes no IV).
	/// </summary>
	internal static class Cipher
	{
		public static ICryptoTransform Create(EncryptionAlgorithm algorithm, byte[] key, ref byte[] iv, bool encrypt)
		{
			if (algorithm == EncryptionAlgorithm.Arc4)
				return new Arc4Transform(key);
			SymmetricAlgorithm cipher;
			switch (algorithm)
			{
				case EncryptionAlgorithm.Aes: cipher = Aes.Create(); break;
				case EncryptionAlgorithm.Des: cipher = DES.Create(); break;
				case EncryptionAlgorithm.TripleDes: cipher = TripleDES.Create(); break;
				default: throw new ArgumentOutOfRangeException("algorithm", algorithm, null);
			}
			cipher.Key = key;
			if (iv == null)
				iv = cipher.IV;
			else
				cipher.IV = iv;
			return encrypt ? cipher.CreateEncryptor() : cipher.CreateDecryptor();
		}

		/// <summary>
		/// RC4: each byte is combined with the next byte of a key stream; the same transform
		/// encrypts and decrypts.
		/// </summary>
		private sealed class Arc4Transform : ICryptoTransform
		{
			private readonly byte[] m_state = new byte[256];
			private int m_i, m_j;

			public Arc4Transform(byte[] key)
			{
				for (int i = 0; i < 256; i++)
					m_state[i] = (byte)i;
				for (int i = 0, j = 0; i < 256; i++)
				{
					j = (j + m_state[i] + key[i % key.Length]) & 255;
					Swap(i, j);
				}
			}

			private void Swap(int a, int b)
			{
				byte t = m_state[a];
				m_state[a] = m_state[b];
				m_state[b] = t;
			}

			public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset)
			{
				for (int n = 0; n < inputCount; n++)
				{
					m_i = (m_i + 1) & 255;
					m_j = (m_j + m_state[m_i]) & 255;
					Swap(m_i, m_j);
					output[outputOffset + n] = (byte)(input[inputOffset + n] ^ m_state[(m_state[m_i] + m_state[m_j]) & 255]);
				}
				return inputCount;
			}

			public byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount)
			{
				var output = new byte[inputCount];
				TransformBlock(input, inputOffset, inputCount, output, 0);
				return output;
			}

			public int InputBlockSize { get { return 1; } }
			public int OutputBlockSize { get { return 1; } }
			public bool CanTransformMultipleBlocks { get { return true; } }
			public bool CanReuseTransform { get { return false; } }
			public void Dispose() { }
		}
	}

	/// <summary>
	/// The password does not give the key the data was encrypted with.
	/// </summary>
	public class InvalidKeyException : Exception
	{
		public InvalidKeyException(string message)
			: base(message)
		{
		}
	}
}
