/*
 * Starts the game through GameRun, then checks the startup screens, how settings carry over from
 * one run to the next, and how the save is checked. The save round trip disposes a first run
 * before opening another on the same data folder. The checksum test reads the Base64 XML file and
 * its 4-byte checksum file directly. It compares them against the local adler32, then changes or
 * deletes them to see the game fall back to defaults.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartupTests
{
    [Fact]
    public void StartShowsPublisherThenMenuWithWorldCleared()
    {
        // toMenu false leaves the run at startup, so the publisher screen can be watched.
        using var game = new GameRun(toMenu: false);
        Assert.True(game.WaitFor(() => SGame.go.dialog.PublisherIntro.gameObject.activeSelf, 5), "the publisher's screen shows");
        float shown = Time.time;
        Assert.True(game.WaitFor(() => SGame.go.dialog.Intro.ready(), 10), "then the menu");
        // The menu appears no sooner than Duration seconds after the publisher screen was first
        // seen.
        Assert.True(Time.time - shown >= SGame.go.dialog.PublisherIntro.Duration, "after the publisher's screen");
        Assert.True(game.Logged("SCom: App initialized."));
        Assert.Equal(1, App.run());
        Assert.True(game.Logged("App Run: 1 (first time)"), "the first run resets the bonuses");
        // Menu reached with no wave loaded and no environment objects built.
        Assert.Null(SGame.world.el.Wave);
        Assert.Equal(0, SGame.go.world.EnvironmentRoot.childCount);
        Assert.False(SGame.inGame());
    }

    [Fact]
    public void SettingsSavedAreLoadedOnTheNextRun()
    {
        string folder;
        using (var first = new GameRun())
        {
            folder = first.DataFolder;
            App.addHx(123);
            App.setScore(456);
            App.fixHiScore();
            App.addFlight();
            SGame.go.inventory.WavesIndex.item(1).unlock();
            App.enableMusic(false);
            App.saveSettings();
        }
        using var second = new GameRun(folder);
        // The run counter was saved and increased, so this is not a first run.
        Assert.Equal(2, App.run());
        Assert.False(second.Logged("(first time)"));
        Assert.Equal(123, App.hxAmount());
        Assert.Equal(456, App.hiScore());
        Assert.Equal(1, App.flightNumber());
        Assert.False(SGame.go.inventory.WavesIndex.item(1).locked());
        // Only the item unlocked in the first run carries over; the next one stays locked.
        Assert.True(SGame.go.inventory.WavesIndex.item(2).locked());
        Assert.False(App.musicEnabled());
        Assert.True(App.soundsEnabled());
    }

    [Fact]
    public void SaveIsAdler32OfTheXmlAndAChangedOrUncheckedSaveIsRefused()
    {
        string folder;
        using (var first = new GameRun())
        {
            folder = first.DataFolder;
            App.addHx(50);
            App.saveSettings();
        }
        string data = Path.Combine(folder, "1", "set1"), sum = Path.Combine(folder, "1", "csa1");
        string xml = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(data)));
        Assert.Contains("<HxAmount>50</HxAmount>", xml);
        // The checksum file holds the uint in BitConverter's byte order, compared with the
        // Adler-32 of the decoded XML.
        Assert.Equal(adler32(xml), BitConverter.ToUInt32(File.ReadAllBytes(sum)));

        // One Base64 character changed: the XML read back no longer matches its checksum.
        char[] text = File.ReadAllText(data).ToCharArray();
        int i = text.Length / 2;
        // Swaps between 'A' and 'B' so the character always changes and stays valid Base64;
        // loading fails on the checksum, not on decoding.
        text[i] = text[i] == 'A' ? 'B' : 'A';
        File.WriteAllText(data, new string(text));
        using (var tampered = new GameRun(folder))
        {
            Assert.True(tampered.Logged("Checksum error"));
            Assert.True(tampered.Logged("Failed to load settings. Using default."));
            Assert.Equal(0, App.hxAmount());
            // Defaults were used, so the run counter starts again at 1.
            Assert.Equal(1, App.run());
        }

        // The defaults were saved anew; now without their checksum file.
        File.Delete(sum);
        // Named with a trailing underscore because unchecked is a C# keyword.
        using var unchecked_ = new GameRun(folder);
        // With the checksum file gone the log shows a checksum of 0, and the defaults are used
        // again.
        Assert.True(unchecked_.Logged("Checksum error: read 0"));
        Assert.Equal(1, App.run());
    }

    /// <summary>Adler-32 over the characters of the text.</summary>
    static uint adler32(string s)
    {
        // Sums run over UTF-16 char values, not UTF-8 bytes; e.g. "a" (97) gives a = 98, b = 98
        // and result (98 << 16) | 98 = 6422626.
        uint a = 1, b = 0;
        foreach (char c in s)
        {
            a = (a + c) % 65521;
            b = (b + a) % 65521;
        }
        return (b << 16) | a;
    }
}
