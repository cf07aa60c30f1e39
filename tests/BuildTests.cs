using AMConfigsParser;
using UnityEngine;
using Xunit;

public class BuildTests : Scene
{
	[Fact]
	public void LocalizatorTranslatesFromTheLanguagesTableAndFallsBackToTheText()
	{
		Localizator.defaultLanguage = SystemLanguage.Russian;
		Assert.Equal("Играть", Localizator.GetString("Play"));
		Assert.Equal("Options", Localizator.GetString("Options"));
		Localizator.defaultLanguage = SystemLanguage.German;
		Assert.Equal("Play", Localizator.GetString("Play"));
	}

	[Fact]
	public void ConfigParseIsReadBackThroughBuildParams()
	{
		bool ended = false;
		new GameObject("AMConfigsParser").AddComponent<AMParseJsonConfig>();
		AMParseJsonConfig.isParseEnd(() => ended = true);
		Frames();
		AMBuildParams config = new AMBuildParams();
		Assert.True(ended);
		Assert.True(config._loaded);
		Assert.Equal("com.horsestudio.horse", config.bundle);
		Assert.Equal(new[] { "en", "ru" }, config.language);
		Assert.False(config.hasBanner);
	}
}
