/*
 * Checks that the attribute types and MinMaxRange keep the values they are built with.
 */
using Xunit;

public class AttributeTests
{
	[Fact]
	public void AttributesAndRangesCarryTheirValues()
	{
		CompactAttribute compact = new CompactAttribute(2.5f, -1f);
		Assert.Equal(2.5f, compact.Offset.x);
		Assert.Equal(-1f, compact.Offset.y);
		Assert.Equal(0f, new CompactAttribute().Offset.x);

		MinMaxAttribute minMax = new MinMaxAttribute(-1.5f, 2.9f, 3);
		// Float bounds come back truncated toward zero: -1.5 gives -1 and 2.9 gives 2.
		Assert.Equal(-1, minMax.Min);
		Assert.Equal(2, minMax.Max);
		Assert.Equal(3, minMax.DecimalPoints);

		Assert.Equal(string.Empty, new SelectFromDirectoryAttribute("Replays").Extension);
		SelectFromDirectoryAttribute select = new SelectFromDirectoryAttribute("Replays", ".rpl");
		Assert.Equal("Replays", select.Directory);
		Assert.Equal(".rpl", select.Extension);
		Assert.IsAssignableFrom<UnityEngine.PropertyAttribute>(new LabelAttribute());

		MinMaxRange range = MinMaxRange.Create(1f, 4f);
		// Setting MaxValue writes m_fMaximumValue and leaves MinValue alone.
		range.MaxValue = 6f;
		Assert.Equal(1f, range.MinValue);
		Assert.Equal(6f, range.m_fMaximumValue);
	}
}
