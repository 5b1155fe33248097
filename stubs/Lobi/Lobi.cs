// Stand-in for the Lobi ranking SDK (Kayac.Lobi.SDK): an in-memory user and ranking service for this process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
    // Host-facing state of the service; cleared by Reset and by EngineHost.Reset.
    public static class LobiService
    {
        class Entry { public string uid; public long score; public int seq; }
        class Order { public string display_score, icon = ""; public int is_self; public string name; public int rank; public long score; public string uid; }

        static readonly Dictionary<string, string> names = new Dictionary<string, string>();   // uid -> name
        static readonly Dictionary<string, List<Entry>> rankings = new Dictionary<string, List<Entry>>();
        static int nextId, seq;

        static LobiService() => EngineHost.OnReset += Reset;

        public static string CurrentUid { get; private set; }
        public static string CurrentUserName => CurrentUid == null ? null : names[CurrentUid];

        public static void Reset() { names.Clear(); rankings.Clear(); CurrentUid = null; nextId = 0; seq = 0; }

        // Another player's score (the player is made on first use of the name).
        public static void AddScore(string rankingId, string playerName, long score)
        {
            string uid = names.FirstOrDefault(p => p.Value == playerName && p.Key != CurrentUid).Key ?? NewUser(playerName);
            SetScore(rankingId, uid, score);
        }

        // The current user's score in a ranking, or null when none was sent.
        public static long? ScoreOf(string rankingId) =>
            rankings.TryGetValue(rankingId, out var l) ? l.FirstOrDefault(e => e.uid == CurrentUid)?.score : null;

        static string NewUser(string name) { string uid = "user" + (++nextId); names[uid] = name ?? ""; return uid; }

        static void SetScore(string rankingId, string uid, long score)
        {
            if (!rankings.TryGetValue(rankingId, out var l)) rankings[rankingId] = l = new List<Entry>();
            var e = l.FirstOrDefault(x => x.uid == uid);
            if (e == null) l.Add(e = new Entry { uid = uid, seq = ++seq });
            e.score = score;
        }

        // Sorted by score (higher first, earlier sender first on ties); equal scores share a rank.
        static List<Order> Orders(string rankingId)
        {
            var l = rankings.TryGetValue(rankingId, out var r) ? r.OrderByDescending(e => e.score).ThenBy(e => e.seq).ToList() : new List<Entry>();
            return l.Select(e => new Order
            {
                display_score = e.score.ToString(), is_self = e.uid == CurrentUid ? 1 : 0, name = names[e.uid],
                rank = 1 + l.Count(x => x.score > e.score), score = e.score, uid = e.uid
            }).ToList();
        }

        internal static void SignUp(string baseName) { if (CurrentUid == null) CurrentUid = NewUser(baseName); else names[CurrentUid] = baseName ?? ""; }
        internal static bool Rename(string name) { if (CurrentUid == null) return false; names[CurrentUid] = name ?? ""; return true; }
        internal static bool Send(string rankingId, long score) { if (CurrentUid == null) return false; SetScore(rankingId, CurrentUid, score); return true; }

        internal static object User() => new { uid = CurrentUid, name = CurrentUserName };

        // The window is the own entry with `limit` entries on each side (the top `limit` when the user has none).
        internal static object Ranking(string rankingId, int cursor, int limit)
        {
            var all = Orders(rankingId);
            int self = all.FindIndex(o => o.is_self == 1);
            int n = Math.Max(1, limit);
            int from = self < 0 ? 0 : Math.Max(0, self - n);
            int to = self < 0 ? Math.Min(all.Count, n) : Math.Min(all.Count, self + n + 1);
            return new
            {
                cursor, limit, orders = all.GetRange(from, to - from),
                ranking = new { icon = "", id = rankingId, join_count = all.Count, name = rankingId },
                self_order = self < 0 ? null : all[self], total_results = all.Count
            };
        }

        internal static void Present()
        {
            foreach (var id in rankings.Keys.OrderBy(k => k, StringComparer.Ordinal))
            {
                Console.WriteLine("[Lobi] ranking " + id);
                foreach (var o in Orders(id))
                    Console.WriteLine($"  {o.rank}. {o.name} {o.score}{(o.is_self == 1 ? " (you)" : "")}");
            }
            if (rankings.Count == 0) Console.WriteLine("[Lobi] no rankings");
        }

        // Answers on the next frame, as the device SDK does, by SendMessage(method, json) to the named object.
        internal static void Answer(string gameObjectName, string method, object result, string error = null)
        {
            var go = GameObject.Find(gameObjectName);
            var host = go == null ? null : go.GetComponent<MonoBehaviour>();
            if (host == null) return;
            string json = JsonConvert.SerializeObject(error == null ? (object)new { result } : new { error });
            host.StartCoroutine(Deliver(go, method, json));
        }

        static IEnumerator Deliver(GameObject go, string method, string json)
        {
            yield return null;
            if (go != null) go.SendMessage(method, json);
        }
    }

    public class LobiCoreBridge
    {
        public static bool IsSignedIn() => LobiService.CurrentUid != null;
    }

    public class LobiCoreAPIBridge
    {
        public static void SignupWithBaseName(string gameObjectName, string callbackMethodName, string baseName)
        {
            LobiService.SignUp(baseName);
            LobiService.Answer(gameObjectName, callbackMethodName, new { user = LobiService.User() });
        }

        public static void UpdateUserName(string gameObjectName, string callbackMethodName, string userName)
        {
            bool ok = LobiService.Rename(userName);
            LobiService.Answer(gameObjectName, callbackMethodName, new { user = LobiService.User() }, ok ? null : "not signed in");
        }
    }

    public class LobiRankingAPIBridge
    {
        public enum RankingRange { All }
        public enum RankingCursorOrigin { Self }

        public static void SendRanking(string gameObjectName, string callbackMethodName, string rankingId, long score)
        {
            bool ok = LobiService.Send(rankingId, score);
            LobiService.Answer(gameObjectName, callbackMethodName, new { success = ok }, ok ? null : "not signed in");
        }

        public static void GetRanking(string gameObjectName, string callbackMethodName, string rankingId,
            RankingRange type, RankingCursorOrigin origin, int cursor, int limit)
            => LobiService.Answer(gameObjectName, callbackMethodName, LobiService.Ranking(rankingId, cursor, limit));
    }

    public class LobiRankingBridge
    {
        public static void PresentRanking() => LobiService.Present();
    }
}
