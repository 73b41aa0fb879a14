/*
 * Converts strings to ciphertext and back with two independent pairs of methods: a Rijndael pair
 * that returns raw bytes from a caller-supplied key and IV, and a Triple DES pair that returns
 * Base64 text from a key string that can first be hashed. The class holds no state; each call
 * builds, uses and clears its own cipher object. Each decrypt method only reverses its own encrypt
 * partner, and only when it is given the same key material and settings.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CyviVo.Web
{
    public class CyviVoCryptography
    {

        /// <AES_METHODS>
        public byte[] EncryptStringToBytesAES(string plainText, byte[] key, byte[] iv)
        {
            // An empty string is rejected like null, so callers cannot encrypt empty text with
            // this method.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (key == null || key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (iv == null || iv.Length <= 0)
                throw new ArgumentNullException("IV");

            MemoryStream mStream = null;

            RijndaelManaged aesAlg = null;
            try
            {

                aesAlg = new RijndaelManaged();
               // A 256-bit block means the IV must be 32 bytes, and the key 16, 24 or 32 bytes, or
               // the setters throw; the decrypt method must use the same block size, key and IV.
               aesAlg.BlockSize = 256;
                aesAlg.Key = key;
                aesAlg.IV = iv;

               aesAlg.Mode = CipherMode.CBC;
               aesAlg.Padding = PaddingMode.PKCS7;
               aesAlg.FeedbackSize = 256;


                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption. 
                mStream = new MemoryStream();

                // Disposing the writer and then the CryptoStream flushes the last padded block
                // into mStream, so its bytes are read only after both using blocks end; ToArray
                // still works even though the MemoryStream was closed with them.
                using (CryptoStream csStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write))
                {
                    // The writer encodes text as UTF-8, and PKCS7 pads to whole 32-byte blocks: 5
                    // bytes become 32, and exactly 32 bytes become 64, since a full padding block
                    // is added.
                    using (StreamWriter swStream = new StreamWriter(csStream))
                    {
                        swStream.Write(plainText);
                    }
                }
            }
            finally
            {
                // Clear runs even when encryption throws, wiping the key held by the algorithm
                // object, and the exception still propagates.
                if (aesAlg != null)
                    aesAlg.Clear();
            }

            return mStream.ToArray();

        }

        public string DecryptStringFromBytesAES(byte[] cipherText, byte[] key, byte[] iv)
        {
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (key == null || key.Length <= 0)
                throw new ArgumentNullException("Key");
            if (iv == null || iv.Length <= 0)
                throw new ArgumentNullException("IV");

            RijndaelManaged aesAlg = null;

            string plainText = null;

            try
            {
                aesAlg = new RijndaelManaged();
                aesAlg.BlockSize = 256;                
                aesAlg.Key = key;
                aesAlg.IV = iv;

                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;
                aesAlg.FeedbackSize = 256;

                // Built from the same key, IV, block size, mode and padding as the encrypt side;
                // any difference usually makes padding removal throw, or else gives wrong text.
                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {

                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        // Decrypted output is never longer than the ciphertext, so a buffer of
                        // that size can hold it, and read gives the number of bytes left once
                        // padding is removed.
                        byte[] fromEncrypt = new byte[cipherText.Length];
                        int read = csDecrypt.Read(fromEncrypt,0,fromEncrypt.Length);
                        plainText = Encoding.ASCII.GetString(fromEncrypt, 0, read);
                    }

                    
                }

            }
            finally
            {

                if (aesAlg != null)
                {
                    aesAlg.Clear();
                }

            }


            return plainText;

        }
        /// </AES_METHODS>

    
       /// <summary>
       /// Encrypt a string using TRIPlEDES encryption
       /// </summary>
       /// <param name="toEncrypt">The string to encrypt</param>
       /// <param name="useHashing">Using Hashing</param>
       /// <param name="key">The key</param>
       /// <returns>Encrypted string</returns>
       public string EncryptDES(string toEncrypt, bool useHashing,string key)
        {
            byte[] keyArray;

            // Null or empty text or key makes the method return null instead of throwing, unlike
            // the Rijndael methods.
            if (!string.IsNullOrEmpty(toEncrypt))
            {
                // ECB uses no IV, so the result depends only on the key and the text; 5 UTF-8
                // bytes pad to 8, which Base64 turns into 12 characters.
                if (!string.IsNullOrEmpty(key))
                {
                    // Transform the input string into a byte array
                    byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

                    // Hashing ?
                    if (useHashing)
                    {
                        // Compute the hash for the key
                        var hashmd5 = new MD5CryptoServiceProvider();
                        // Hashing turns any key string into a 16-byte MD5 digest, a length Triple
                        // DES accepts; unhashed, the UTF-8 key must be 16 or 24 bytes or setting
                        // Key throws.
                        keyArray =
                            hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                        hashmd5.Clear();
                    }
                    else
                        // Store the key whitout hashing
                        keyArray = System.Text.Encoding.UTF8.GetBytes(key);

                    // Create a new instance of the TripleDESCryptoServiceProvider class
                    var tdes = new TripleDESCryptoServiceProvider();

                    // Set the secret key for the tripleDES algorithm
                    tdes.Key = keyArray;
                    // Mode ECB (Electronic Code Book)
                    tdes.Mode = CipherMode.ECB;
                    // Padding mode 
                    tdes.Padding = PaddingMode.PKCS7;

                    // Create the encryptor
                    ICryptoTransform cTransform = tdes.CreateEncryptor();
                    // Encrypt
                    byte[] resultArray = cTransform.TransformFinalBlock(
                        toEncryptArray, 0, toEncryptArray.Length);

                    // Clear resources of TripleDESCryptoServiceProvider instance...
                    tdes.Clear();

                    // ... amd return the encrypted string converted in a Base64 string
                    return Convert.ToBase64String(resultArray, 0, resultArray.Length);

                }
            }
            return null;
        }

        /// <summary>  Decrypt a crypted string using TRIPlEDES encryption </summary>
        /// <param name="cipherString"></param>
        /// <param name="useHashing">Using Hashing</param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string DecryptDES(string cipherString, bool useHashing,string key)
        {
            byte[] keyArray;

            if (!string.IsNullOrEmpty(cipherString))
            {

                // Text that is not valid Base64 throws FormatException here, before any key work.
                if (!string.IsNullOrEmpty(key))
                {
                    // Convert the crypted string in a byte array
                    var cryptedStringArray = Convert.FromBase64String(cipherString);

                    // useHashing and key must match the values given to EncryptDES, or decryption
                    // usually fails on padding or returns wrong text.
                    if (useHashing)
                    {

                        // Hashing the key
                        var hashmd5 = new MD5CryptoServiceProvider();
                        keyArray = hashmd5.ComputeHash(
                            System.Text.Encoding.UTF8.GetBytes(key));
                        hashmd5.Clear();
                    }
                    else
                        // Store the key whitout hashing
                        keyArray = System.Text.Encoding.UTF8.GetBytes(key);

                    // Create a new instance of the TripleDESCryptoServiceProvider class
                    var tdes = new TripleDESCryptoServiceProvider();
                    // Set the secret key for the tripleDES algorithm
                    tdes.Key = keyArray;
                    // Mode ECB (Electronic Code Book)
                    tdes.Mode = CipherMode.ECB;

                    // Padding mode 
                    tdes.Padding = PaddingMode.PKCS7;

                    // Create the decryptor
                    ICryptoTransform cTransform = tdes.CreateDecryptor();
                    // Decrypt
                    byte[] resultArray = cTransform.TransformFinalBlock(cryptedStringArray, 0, cryptedStringArray.Length);
                    // Clear resources of TripleDESCryptoServiceProvider instance...
                    tdes.Clear();
                    // ... amd return the plain string convertes in a UTF8 string
                    return System.Text.Encoding.UTF8.GetString(resultArray);
                }
            }
        
            // Null or empty input gives null here too, matching EncryptDES.
            return null;
        }

    }
}
