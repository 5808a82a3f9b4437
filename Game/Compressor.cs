using System;
using System.IO;
using SevenZip;
using SevenZip.Compression;
using SevenZip.Compression.LZMA;
using UnityEngine;


/// <summary>
/// 解压缩文件
/// </summary>
public class Compressor
{
	/// <summary>
	/// 压缩文件，运用LZMA方式压缩
	/// </summary>
    public static void LZMACompressFile(string inFile, string outFile)
	{
		Encoder coder = new Encoder();
		
		// The output header is 5 bytes of coder properties, then the uncompressed length as 8
		// BitConverter bytes. LZMADecompressFile reads these 13 bytes back in the same order, so
		// both methods must change together.
		FileStream input = new FileStream(inFile, FileMode.Open);
		FileStream output = new FileStream(outFile, FileMode.Create);
		
		// Write the encoder properties
		coder.WriteCoderProperties(output);
		
		// Write the decompressed file size.
		output.Write(System.BitConverter.GetBytes(input.Length), 0, 8);
		
		// Encode the file.
		coder.Code(input, output, input.Length, -1, null);
		
		output.Flush();
		output.Close();
		input.Close();
	}
	
	/// <summary>
	/// 解压缩文件，运用LZMA方式压缩
	/// </summary>
    public static void LZMADecompressFile(string inFile, string outFile)
	{
		Decoder coder = new Decoder();
		FileStream input = new FileStream(inFile, FileMode.Open);
		FileStream output = new FileStream(outFile, FileMode.Create);
		
		// Read the decoder properties
		byte[] properties = new byte[5];
		input.Read (properties, 0, 5);
		
		// Read the decompressed file size.
		byte[] fileLengthBytes = new byte[8];
		// The 8 length bytes use machine byte order, the same as BitConverter in LZMACompressFile.
		input.Read(fileLengthBytes, 0, 8);
		long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
		
		// Decompress the file.
		coder.SetDecoderProperties(properties);
		// The stored length tells the decoder where the output ends. The output file was already
		// created or emptied above.
		coder.Code(input, output, input.Length, fileLength, null);
		
		output.Flush();
		output.Close();
		input.Close();
	}
	
	/// <summary>
	/// 拷贝文件，不执行任何压缩操作
	/// </summary>
    public static void JustCopyFile(string inFile, string outFile)
	{
		// This loads the whole file into memory and overwrites any existing outFile.
		byte[] bytes = File.ReadAllBytes(inFile);
		File.WriteAllBytes(outFile, bytes);
	}
}
