using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Test harness for RSA encryption with a server public key. Start runs once when the component is
/// first enabled.
/// </summary>
public class MainTester : MonoBehaviour
{
    private string _x = string.Empty;

    //RSA 암호화에 사용할 인자
    private System.Text.UTF8Encoding ByteConv = new System.Text.UTF8Encoding();
    private RSACryptoServiceProvider RSA = new System.Security.Cryptography.RSACryptoServiceProvider();

    /////
    private void Start()
    {
        //원본소스
        byte[] szSource = Encoding.ASCII.GetBytes("hello world");

        //클라이언트 키 생성
        RSACryptoServiceProvider clientRSA = new System.Security.Cryptography.RSACryptoServiceProvider();
        // Passing true exports the private part as well. A new pair is generated on every run.
        string szClientKey = clientRSA.ToXmlString(true);

        //서버에서 받아온 서버키 대입한 곳
        string szServerPublicKey = "<RSAKeyValue><Modulus>MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA6YCoGrFE24kzUJm5Y7IsNMVY8WA2bwwyYTEkmECHl8kt3cURMCAHdy3lRoUfCISmWO3hrUlfLUQbr951YbBXCCpzECGhARqoEuWKIiASf7liqaJtT9So8zQMTnJLayKOsYgMKYD7XKax0URxd+3s7X+IT5Z7h0iskTbErCzsl6bK87V0OlB5CwgLPM3p7PmwEz0eYFpjIoXRk0WBhoEZwz1sQQSQgXM7xFGYdq0Vq5NUl/eogG1IrQt+CamuWEk8jCPA+p4Un6ypyICOX4qg7nptSHMESAeQaRJL8ud04X6BPFOSIbHW6CXUkLwyGciy2mg0N1UGiKlibbVKq12jxQIDAQAB</Modulus><Exponent>EQ==</Exponent></RSAKeyValue>";
        Debug.Log(szServerPublicKey);

        //암호화 서비스 프로바이더
        RSACryptoServiceProvider RSA = new System.Security.Cryptography.RSACryptoServiceProvider();

        //서버 공개키를 대입
        RSA.FromXmlString(szServerPublicKey);

        // 암호화된 결과 바이트 배열을 저장할 변수
        var szMiji = RSA.Encrypt(szSource, false);

        // 문자열로 변환
        string szServerMiji = Encoding.Default.GetString(szMiji);

        //GET 실어보낼 URL 생성
        string szRequestURL = "http://dev-server.example/tools/rsa_encrypt.php?val=";
        Debug.Log(szRequestURL);

        //서버에 가서 받아옴
        WWW www = new WWW(szRequestURL);

    }




    /// <summary>
    /// The same padding choice must be used to decrypt. The input is limited by key size: with a
    /// 2048-bit key, PKCS#1 v1.5 allows 256 - 11 = 245 bytes and OAEP-SHA1 allows 256 - 42 = 214
    /// bytes. Returns null on CryptographicException, so callers must check the result.
    /// </summary>
    public static byte[] Encryption(byte[] Data, RSAParameters RSAKey, bool DoOAEPPadding)
    {
        try
        {
            byte[] encryptedData;
            using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
            {
                RSA.ImportParameters(RSAKey);

                encryptedData = RSA.Encrypt(Data, DoOAEPPadding);
            }
            return encryptedData;
        }
        catch (CryptographicException e)
        {
            Debug.Log(e.Message);

            return null;
        }
    }

    /// <summary>
    /// RSAKey must include the private key. Returns null on a wrong key, a padding mismatch or
    /// corrupted data.
    /// </summary>
    public static byte[] Decryption(byte[] Data, RSAParameters RSAKey, bool DoOAEPPadding)
    {
        try
        {
            byte[] decryptedData;
            using (RSACryptoServiceProvider RSA = new RSACryptoServiceProvider())
            {
                //Import the RSA Key information. This needs
                //to include the private key information.
                RSA.ImportParameters(RSAKey);

                //Decrypt the passed byte array with the requested padding.
                decryptedData = RSA.Decrypt(Data, DoOAEPPadding);
            }
            return decryptedData;
        }
        //Catch and display a CryptographicException  
        //to the console.
        catch (CryptographicException e)
        {
            Debug.Log(e.ToString());

            return null;
        }
    }
}
