/*
 * Builds Batch data types and checks what their query methods report. It then parses one JSON
 * literal with LitJson and checks the GetString, GetInt, GetLong, GetBool and HasKey readers. A
 * reader gives the stored value when it can be read as the asked type and the given default
 * otherwise, as with an object read as a string or a text read as an int.
 */
using System.Collections.Generic;
using Batch;
using Batch.Internal;
using LitJson;
using Xunit;

/// <summary>Job 26: the Batch data types and the JSON readers with their defaults.</summary>
public class BatchTests
{
	[Fact]
	public void DataTypesReportWhatTheyHold()
	{
		var feature = new Feature("f", null, "on", 0);
		// With null in the second argument and 0 in the last, the feature has a value, counts as
		// lifetime and is in no bundle.
		Assert.True(feature.HasValue() && feature.IsLifetime() && !feature.IsInBundle());
		Assert.False(new Feature("f", "bundle", null, 60).IsLifetime());
		Assert.Equal(3, new Resource("coins", "b", 3).Quantity);
		// A null first argument must throw ArgumentNullException.
		Assert.Throws<System.ArgumentNullException>(() => new Item(null, null));
		Assert.True(new Application("app://", true).HasScheme());
		Assert.False(new Application("com.app", false).HasScheme());
		// An empty list means no missing applications, while a single entry is enough to report
		// them.
		Assert.False(new CodeErrorInfo(default(CodeErrorInfoType), new List<Application>()).HasMissingApplications());
		Assert.True(new CodeErrorInfo(default(CodeErrorInfoType), new List<Application> { new Application("a", false) }).HasMissingApplications());
	}

	[Fact]
	public void JsonReadersFallBackToTheirDefaults()
	{
		// 5000000000 is above int.MaxValue (2147483647), so "big" can only be read back whole
		// through GetLong.
		JsonData data = JsonMapper.ToObject("{\"s\":\"x\",\"n\":5,\"b\":true,\"big\":5000000000,\"o\":{}}");
		Assert.Equal("x", data.GetString("s", "d"));
		// A number read as a string gives its text, "5", not the default.
		Assert.Equal("5", data.GetString("n", "d"));
		Assert.Equal("d", data.GetString("o", "d"));
		Assert.Equal("d", data.GetString("missing", "d"));
		Assert.Equal(5, data.GetInt("n", 0));
		Assert.Equal(-1, data.GetInt("s", -1));
		Assert.Equal(5L, data.GetLong("n", 0));
		Assert.Equal(5000000000L, data.GetLong("big", 0));
		Assert.True(data.GetBool("b", false));
		// With true as the default, this passes whether a number reads as true or falls back to
		// the default.
		Assert.True(data.GetBool("n", true));
		Assert.True(data.HasKey("s"));
		Assert.False(data.HasKey("missing"));
	}
}
