/*
 * Checks the Facebook friends cache and login flow against files in Application.persistentDataPath
 * and the test server. The cache test writes picture files and a JSON cache before its first use
 * of FacebookCache.Instance, so the instance starts from them. Pictures then arrive over later
 * frames, names stay unknown without a login, and saving rewrites the file. The login test shows a
 * failed sign-in, then a reward that adds gems, completes a tutorial sequence and is saved both
 * locally and on the server.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FacebookTests
    {
        /// <summary>A 64x48 PNG's signature and header: all the cache reads of a picture.</summary>
        static readonly byte[] Png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 64, 0, 0, 0, 48, 8, 6, 0, 0, 0 };

        [Fact]
        public void TheFriendsCacheLoadsItsFileServesSavedPicturesSavesPurgesAndRefreshes()
        {
            _ = Scene.Server;
            string folder = Application.persistentDataPath, images = Path.Combine(folder, "FacebookImages");
            Directory.CreateDirectory(images);
            // Picture file names are the friend id and the size, matching the "64x64" key in that
            // friend's _ProfilePictures.
            string picture = Path.Combine(images, "123_64x64.jpg");
            File.WriteAllBytes(picture, Png);
            File.WriteAllBytes(Path.Combine(images, "old_64x64.jpg"), Png);
            // Times are written in round-trip format; the second friend was last referenced nine
            // days ago.
            string recent = DateTime.UtcNow.ToString("o"), stale = DateTime.UtcNow.AddDays(-9).ToString("o");
            File.WriteAllText(Path.Combine(folder, "FacebookCache"),
                "{\"123\":{\"_TimeOfLastReference\":\"" + recent + "\",\"_FirstName\":\"Ada\",\"_LastName\":\"L\",\"_NameValid\":true,\"_ProfilePictures\":{\"64x64\":true}},"
                + "\"old\":{\"_TimeOfLastReference\":\"" + stale + "\",\"_FirstName\":\"Old\",\"_LastName\":\"O\",\"_NameValid\":true,\"_ProfilePictures\":{\"64x64\":true}}}");

            // Getting the instance is expected to read the cache file written above; the stale
            // friend's picture file is already gone right after.
            FacebookCache cache = FacebookCache.Instance;
            Assert.False(File.Exists(Path.Combine(images, "old_64x64.jpg")));

            // The picture is not ready on the first request; it arrives after frames have run,
            // sized from the file's header.
            Assert.Null(cache.GetProfilePicture("123"));
            Texture2D texture = null;
            Assert.True(Scene.RunUntil(() => (texture = cache.GetProfilePicture("123")) != null, 2000));
            Assert.Equal((64, 48), (texture.width, texture.height));

            // never logged in: names stay unknown and the Graph API error is logged
            Assert.Equal("...", cache.GetFirstName("123"));
            Assert.Equal("...", cache.GetFullName("123"));
            Assert.True(Scene.Logged("Error getting facebook friend info: User is not logged in"));

            // The saved file keeps the recent friend and drops the stale one; after a frame the
            // textures are released, so the picture is null again and is then loaded anew.
            cache.SaveAndPurgeCachedTextures();
            string saved = File.ReadAllText(Path.Combine(folder, "FacebookCache"));
            Assert.Contains("\"_FirstName\":\"Ada\"", saved);
            Assert.DoesNotContain("\"old\"", saved);
            PlayerLoop.RunFrame();
            Assert.True(cache.GetProfilePicture("123") == null);
            Assert.True(Scene.RunUntil(() => cache.GetProfilePicture("123") != null, 2000));

            // Refreshing a friend's info deletes its saved picture file.
            cache.RefreshProfileInfo("123");
            Assert.False(File.Exists(picture));
        }

        [Fact]
        public void LoginFailsWithoutSignInAndTheLoginRewardGivesGemsAndMovesTheTutorialOn()
        {
            _ = Scene.Server;
            FacebookLogin login = new GameObject("Login").AddComponent<FacebookLogin>();
            // With no sign-in possible, Trigger leaves the login screen marking the last login as
            // failed.
            login.Trigger();
            Assert.True(PrefabSingleton<InteractiveFacebookLoginScreen>.Instance.LastLoginFailed);

            int gems = PlayerStats.Instance.Gems;
            // Starting SEQUENCE14 puts the tutorial on its SignUpForFacebook part, which the
            // reward then completes.
            TutorialSaveGame.Instance.SequenceStarted("SEQUENCE14");
            Assert.True(TutorialSaveGame.Instance.IsOnTutorialPart("SEQUENCE14", "SignUpForFacebook"));
            new GameObject("Reward").AddComponent<FacebookLoginReward>().Trigger();

            // The reward adds 10 gems, and both the save file and the server save for "guest"
            // record the gems and the finished sequence.
            Assert.Equal(gems + 10, PlayerStats.Instance.Gems);
            Assert.True(TutorialSaveGame.Instance.IsSequenceComplete("SEQUENCE14"));
            string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, SaveGame.FileName));
            Assert.Contains("\"_Gems\":" + (gems + 10), save);
            Assert.Contains("\"SEQUENCE14\":1", save);
            Assert.Contains("SEQUENCE14", Scene.Server.Saves["guest"]);
        }
    }
}
