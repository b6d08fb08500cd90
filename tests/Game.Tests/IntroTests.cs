/*
 * Checks the first scene: intro0 logs its loading text and moves to intro one frame later. With
 * Spanish chosen beforehand, it shows the Spanish loading text and keeps es as the saved language.
 */
using UnityEngine;
using Xunit;

public class IntroTests : PlayerTest
{
    [Fact]
    public void Intro0ShowsLoadingThenLoadsTheIntroScene()
    {
        Play("intro0", 1);
        Assert.Equal("intro0", Scene);
        Assert.Contains("[loading_text] LOADING...", log.ToString());
        Engine.Frames(1);
        Assert.Equal("intro", Scene);
    }

    [Fact]
    public void ASecondLanguageShowsItsOwnText()
    {
        LoadLanguage.change_language_to("es");
        Play("intro0", 1);
        Assert.Equal("CARGANDO...", Object.FindObjectOfType<tk2dTextMesh>().text);
        Assert.Equal("es", PlayerPrefs.GetString("language"));
    }
}
