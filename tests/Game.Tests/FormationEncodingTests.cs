/*
 * Packs fields of different widths into a bit stream and turns it into zero-terminated text at six
 * bits per character. It then rebuilds a stream from that text and extracts the same widths in the
 * same order. The second test checks that a field too wide for the stream is refused and leaves
 * the count at zero.
 */
using System.Linq;
using Xunit;

// The tactic/formation text that the squad job sends and AMiscGame decodes: 6 bits per character.
public class FormationEncodingTests
{
	[Fact]
	public void FieldsPackedIntoTextComeBackInOrder()
	{
		var bst = BitStreamTextEncoding.BitStream_Create(64);
		Assert.True(BitStreamTextEncoding.BitStream_AddToStream(bst, 5, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical));
		Assert.True(BitStreamTextEncoding.BitStream_AddToStream(bst, 2, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal));
		Assert.True(BitStreamTextEncoding.BitStream_AddToStream(bst, 99, BitStreamTextEncoding.FMT_ENC_VirticalDist));
		// Only the low six bits of -1 are kept, so it comes back below as 63.
		Assert.True(BitStreamTextEncoding.BitStream_AddToStream(bst, -1, 6));

		byte[] text = BitStreamTextEncoding.BitStream_MakeEncodedStringFromBitStream(bst);
		// The encoded buffer ends at its first zero byte; only the characters before it are the
		// text.
		byte[] chars = text.TakeWhile(b => b != 0).ToArray();
		Assert.Equal(4, chars.Length);  // 19 bits: three full characters and one padded

		var back = BitStreamTextEncoding.BitStream_CreateBitStreamFromText(chars);
		int v = 0;
		BitStreamTextEncoding.BitStream_ExtractFromStream(back, ref v, 3); Assert.Equal(5, v);
		BitStreamTextEncoding.BitStream_ExtractFromStream(back, ref v, 3); Assert.Equal(2, v);
		BitStreamTextEncoding.BitStream_ExtractFromStream(back, ref v, 7); Assert.Equal(99, v);
		BitStreamTextEncoding.BitStream_ExtractFromStream(back, ref v, 6); Assert.Equal(63, v);
	}

	[Fact]
	public void AFieldThatDoesNotFitIsRefusedWhole()
	{
		var bst = BitStreamTextEncoding.BitStream_Create(4);
		// A five-bit field into a stream made with 4 is refused rather than stored in part.
		Assert.False(BitStreamTextEncoding.BitStream_AddToStream(bst, 1, 5));
		Assert.Equal(0, bst.iCount);
	}
}
