/*
 * Checks small helpers: DataManager's pref storage, Utils' clock, text wrapping and system info,
 * and Utils' big-endian byte conversions. It also checks the VelroRoAPI and VelroRoPlugin calls,
 * using canned AndroidHost answers and the Host log.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RenbeDor;
using UnityEngine;
using VelroRo;
using Xunit;

public class UtilityTests
{
    /// <summary>
    /// AndroidHost answers are keyed by this class name and the method called.
    /// </summary>
    const string Api = "vn.com.velroro.android.plugin.VelroRoAPI";

    public UtilityTests()
    {
        Host.Reset();
    }

    [Fact]
    public void DataManagerKeepsPrefsAndUtilsGiveClockWrapAndSystemInfo()
    {
        DataManager.Instance.SaveInt("coins", 7);
        DataManager.Instance.SaveString("name", "Ann");
        Assert.Equal(7, PlayerPrefs.GetInt("coins"));
        Assert.Equal(7, DataManager.Instance.GetInt("coins"));
        Assert.Equal(0, DataManager.Instance.GetInt("none"));
        Assert.Equal("Ann", DataManager.Instance.GetString("name"));
        // getCurTime is in milliseconds, like ticks / 10000, and may trail the current time by up
        // to a second.
        Assert.InRange(Utils.getCurTime() - DateTime.Now.Ticks / 10000, -1000, 0);
        GameObject text = new GameObject();
        text.AddComponent<GUIText>().text = "aaa bbb ccc";
        // At width 85 the text breaks after two words, and each word keeps a trailing space.
        Utils.DrawText(text, new Vector3(0.5f, 0.25f, 0), 85);
        Assert.Equal("aaa bbb \nccc ", text.GetComponent<GUIText>().text);
        Assert.Equal(0.25f, text.transform.position.y);
        Assert.StartsWith("deviceModel:" + SystemInfo.deviceModel + ", deviceName:" + SystemInfo.deviceName, Utils.GetSystemInfo());
    }

    [Fact]
    public void ByteConversionsAreBigEndianAndKeepTheSign()
    {
        // 258 is 0x102, so its bytes are 0 0 1 2, most significant first.
        Assert.Equal(new byte[] { 0, 0, 1, 2 }, Utils.toBytes(258));
        foreach (int value in new[] { 258, -2, int.MinValue })
        {
            byte[] b = Utils.toBytes(value);
            Assert.Equal(value, Utils.getInt(b[0], b[1], b[2], b[3]));
        }
        // 0xFF 0xFE reads back as -2, so the sign survives.
        Assert.Equal(-2, Utils.getShort(0xFF, 0xFE));
        Assert.Equal(new byte[] { 0xFF, 0xFE }, Utils.toBytes((short)-2));
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, Utils.toBytes(0x0102030405060708L));
        // 4294967298 is 2^32 + 2, so it needs the upper four bytes too.
        byte[] l = Utils.toBytes(4294967298L);
        Assert.Equal(4294967298L, Utils.getLong(l[0], l[1], l[2], l[3], l[4], l[5], l[6], l[7]));
        Assert.Equal(0x0102030405060708L, Utils.getLong(1, 2, 3, 4, 5, 6, 7, 8));
    }

    [Theory]
    [InlineData("", new byte[] { 0, 0 })]
    [InlineData("ab", new byte[] { 0, 2, 97, 98 })]
    [InlineData("\u00e9", new byte[] { 0, 2, 0xC3, 0xA9 })]
    public void StringIsPrefixedWithItsLengthInBytes(string text, byte[] expected)
    {
        Assert.Equal(expected, Utils.toBytes(text));
    }

    [Fact]
    public void PluginCallsReachJavaAndThePluginObjectTakesTheDownloadCallback()
    {
        AndroidHost.Answer(Api, "getVersionCode", 11);
        Assert.Equal(11, VelroRoAPI.getVersionCode());
        // Only vi_VN gives 1; en_US and null give 0.
        foreach (string code in new[] { "vi_VN", "en_US", null })
        {
            AndroidHost.Answer(Api, "getLanguage", code);
            Assert.Equal(code == "vi_VN" ? 1 : 0, VelroRoAPI.getLanguage());
        }
        VelroRoAPI.toast("hi");
        VelroRoAPI.openApk("a.apk");
        Assert.Equal(new[] { "toast : hi", "Android call " + Api + ".toast(hi)", "Android call vn.com.velroro.android.utils.Downloader.openApk(a.apk)" }, Host.Log.Skip(Host.Log.Count - 3));
        // The static constructor and the next frame make the VelroRo.VelroRoPlugin object that is
        // found below.
        RuntimeHelpers.RunClassConstructor(typeof(VelroRoPlugin).TypeHandle);
        Host.Frame();
        GameObject.Find("VelroRo.VelroRoPlugin").SendMessage("OnDownloadFileComplete", "0");
        Assert.Equal("OnDownloadFileComplete----0", Host.Log.Last());
    }
}
