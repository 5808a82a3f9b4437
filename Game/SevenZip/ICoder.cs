namespace SevenZip

{
public interface ICodeProgress

	{

		/// <summary>

		/// Callback progress.

		/// </summary>

		/// <param name="inSize">

		/// Input size. -1 if unknown.

		/// </param>

		/// <param name="outSize">

		/// Output size. -1 if unknown.

		/// </param>

		void SetProgress(long inSize, long outSize);
	}


	/// <summary>

	/// Provides the fields that represent properties idenitifiers for compressing.

	/// </summary>

public interface ISetCoderProperties

	{

		/// <summary>
		/// The two arrays run in parallel: properties[i] is the value for propIDs[i].
		/// </summary>
		void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
	}


	/// <summary>

	/// Provides the fields that represent properties idenitifiers for decompressing.

	/// </summary>

public interface ISetDecoderProperties

	{

		/// <summary>
		/// Takes the property bytes that an encoder's WriteCoderProperties wrote, before decoding
		/// starts.
		/// </summary>
		void SetDecoderProperties(byte[] properties);
	}


public interface IWriteCoderProperties

	{

		void WriteCoderProperties(System.IO.Stream outStream);
	}
}
