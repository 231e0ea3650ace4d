using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Encrypts and decrypts UTF-8 text as Base64 with AES-256 in CBC mode. Both methods must keep the
/// same key, IV, mode and padding, or decryption fails.
/// </summary>
public class AES256Cipher : MonoSingleton<AES256Cipher> {

	static string XMLSecurityKey = "AES256_KEY_PLACEHOLDER_012345678";

	// AES256 암호화
	public string AES_encrypt(string Input)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		// AES256 운용 환경 세팅 - 보안키의 사이즈는 256이다.
		RijndaelCipher.KeySize = 256;
		// AES256의 블럭 사이즈는 128이다.
		RijndaelCipher.BlockSize = 128;
		RijndaelCipher.Mode = CipherMode.CBC;
		// PKCS7 모드로 세팅한다.
		RijndaelCipher.Padding = PaddingMode.PKCS7;
		// 보안키를 UTF-8 형식으로 인코딩한다.
		RijndaelCipher.Key = System.Text.Encoding.UTF8.GetBytes(XMLSecurityKey);
		// Decryption sets the same 16 zero bytes, so both sides agree on the IV.
		RijndaelCipher.IV = new byte[16];
		// 암호화 객체 생성
		ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key, RijndaelCipher.IV);
		byte[] Encrypt = null;
		// using문을 벗어나면 인스턴스가 해제된다.
		using (MemoryStream MemStream = new MemoryStream())
		{
			using (CryptoStream CryptStream = new CryptoStream(MemStream, Encryptor, CryptoStreamMode.Write))
			{
				byte[] ToEncrypt = System.Text.Encoding.UTF8.GetBytes(Input);
				CryptStream.Write(ToEncrypt, 0, ToEncrypt.Length);
			}
			// This is read only after the CryptoStream is disposed, which writes the final padded
			// block. PKCS7 pads up to whole 16-byte blocks: 5 input bytes give 16 bytes and 24
			// Base64 characters, and 16 input bytes give 32.
			Encrypt = MemStream.ToArray();
		}
		// Base64 형식의 문자열로 변환
		string Output = Convert.ToBase64String(Encrypt);
		return Output;
	}

	// AES256 복호화
	public string AES_decrypt(string Input)
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		// AES256 운용 환경 세팅 - 암호화와 일치해야 한다.
		RijndaelCipher.KeySize = 256;
		RijndaelCipher.BlockSize = 128;
		RijndaelCipher.Mode = CipherMode.CBC;
		RijndaelCipher.Padding = PaddingMode.PKCS7;
		RijndaelCipher.Key = System.Text.Encoding.UTF8.GetBytes(XMLSecurityKey);
		RijndaelCipher.IV = new byte[16];
		ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor();
		byte[] Decrypt = null;
		// using문을 벗어나면 인스턴스가 해제된다.
		using (MemoryStream MemStream = new MemoryStream()) {
			using (CryptoStream CryptStream = new CryptoStream(MemStream, Decryptor, CryptoStreamMode.Write)) {
				// Input that is not Base64 throws FormatException. A wrong key or bad padding
				// throws CryptographicException when the stream closes.
				byte[] ToDecrypt = Convert.FromBase64String(Input);
				CryptStream.Write(ToDecrypt, 0, ToDecrypt.Length);
			}
			Decrypt = MemStream.ToArray();
		}
		// UTF8로 반환한다.
		string Output = System.Text.Encoding.UTF8.GetString(Decrypt);
		return Output;
	}
}
