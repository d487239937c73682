/*
 * Tests the two event hubs, both module copies of BaseVo, VersionDataVo, the MyJson parser, and
 * Telepathy's queue and byte helpers. Rules runs one scenario against any hub that is passed in as
 * add, remove and fire delegates. This holds GameEventManager and ModelEventManager to the same
 * ordering and duplicate rules. Hub derives from ModelEventManager only to read its protected
 * listener tables. The vo test repeats every check for MainVo and HotVo through IVo, which exposes
 * the four properties that initData fills.
 */
extern alias main;
extern alias hotfix;
using System;
using System.Collections.Generic;
using System.Globalization;
using Game.GameCore;
using Game.GameLib;
using Game.Model.Vo;
using LitJson;
using MyJson;
using Telepathy;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each property covers one case the test checks: long and int read from numbers or strings, a
    /// plain string, and JsonData kept as it is.
    /// </summary>
    public interface IVo { long l { get; set; } int i { get; set; } string s { get; set; } JsonData j { get; set; } void initData(JsonData d); }
    /// <summary>
    /// The extern aliases main and hotfix select the BaseVo from each assembly; both have the same
    /// full name.
    /// </summary>
    public class MainVo : main::Code.Module.Lib.Core.BaseVo, IVo { public long l { get; set; } public int i { get; set; } public string s { get; set; } public JsonData j { get; set; } }
    public class HotVo : hotfix::Code.Module.Lib.Core.BaseVo, IVo { public long l { get; set; } public int i { get; set; } public string s { get; set; } public JsonData j { get; set; } }

    /// <summary>Reaches ModelEventManager's tables.</summary>
    class Hub : ModelEventManager
    {
        /// <summary>
        /// Main returns the dictionary itself, so the test can write saved entries back into it
        /// after clearAllEvent.
        /// </summary>
        public static Dictionary<string, List<EventListener>> Main { get { return _setListeners; } }
        public static int Before(string k) { return _setBeforeListeners.ContainsKey(k) ? _setBeforeListeners[k].Count : 0; }
        public static int After(string k) { return _setAfterListeners.ContainsKey(k) ? _setAfterListeners[k].Count : 0; }
    }

    public class EventVoTests
    {
        /// <summary>Order, duplicates, remove, add during dispatch and unknown keys, for one hub.</summary>
        static void Rules(Action<string, Action<object>> add, Action<string, Action<object>> remove, Action<string> fire)
        {
            // A fresh Guid key keeps this run's listeners apart from other tests and from the
            // other call of Rules on these static hubs.
            string k = Guid.NewGuid().ToString();
            var log = new List<string>();
            Action<object> a = v => log.Add("a" + v), b = v => log.Add("b" + v), d = v => log.Add("d" + v);
            Action<object> c = v => { log.Add("c" + v); add(k, d); };
            // a is added twice but runs only once. c adds d during dispatch, and the d1 in the
            // first log shows that a listener added mid-dispatch runs in that same dispatch.
            add(k, a); add(k, b); add(k, a); add(k, c);
            fire(k);
            Assert.Equal("a1b1c1d1", string.Concat(log));
            log.Clear();
            // After a is removed the log is b1c1d1. d stays registered, and c adding it again does
            // not duplicate it, since only one d1 appears.
            remove(k, a);
            fire(k);
            Assert.Equal("b1c1d1", string.Concat(log));
            // Removing from a key that was never registered, and firing unknown keys, must not
            // throw or log anything, so the log stays at three entries.
            remove("x" + k, a);
            fire("x" + k);
            fire("y" + k);
            Assert.Equal(3, log.Count);
        }

        /// <summary>L11: both event hubs keep order, ignore duplicates, reject null and run listeners added during dispatch.</summary>
        [Fact]
        public void EventManagersDispatchInOrderOnce()
        {
            Rules(GameEventManager.AddEventListener, GameEventManager.RemoveEventListner, k => GameEventManager.DispatchEvent(k, 1));
            // ModelEventManager listeners take JsonData, so each Action<object> is wrapped as
            // f.Invoke. Remove builds a new delegate from the same f.Invoke. Delegates with the
            // same target and method compare equal, so removal still finds the wrapper that was
            // added.
            Rules((k, f) => ModelEventManager.AddEventListener(k, f.Invoke), (k, f) => ModelEventManager.RemoveEventListner(k, f.Invoke),
                k => ModelEventManager.DispatchEvent(k, new JsonData(1)));
            // All four add methods fail with NullReferenceException when given a null listener.
            Assert.Throws<NullReferenceException>(() => GameEventManager.AddEventListener("k", null));
            Assert.Throws<NullReferenceException>(() => ModelEventManager.AddEventListener("k", null));
            Assert.Throws<NullReferenceException>(() => ModelEventManager.AddEventListenerOnBefore("k", null));
            Assert.Throws<NullReferenceException>(() => ModelEventManager.AddEventListenerOnAfter("k", null));

            string key = Guid.NewGuid().ToString();
            int n = 0;
            // before and after are each added twice. Their counts must be zero after
            // clearAllEvent, so the clear has to reach all three tables.
            ModelEventManager.EventListenerOnBefore before = () => { };
            ModelEventManager.EventListenerOnAfter after = () => { };
            ModelEventManager.AddEventListenerOnBefore(key, before);
            ModelEventManager.AddEventListenerOnBefore(key, before);
            ModelEventManager.AddEventListenerOnAfter(key, after);
            ModelEventManager.AddEventListenerOnAfter(key, after);
            ModelEventManager.AddEventListener(key, j => n++);
            // The main table is copied before clearAllEvent and written back after, so listeners
            // that other tests registered on this static hub survive.
            var saved = new Dictionary<string, List<ModelEventManager.EventListener>>(Hub.Main);
            ModelEventManager.clearAllEvent();
            ModelEventManager.DispatchEvent(key);
            foreach (var kv in saved) Hub.Main[kv.Key] = kv.Value;
            Assert.Equal(0, n);
            Assert.Equal(0, Hub.Before(key));
            Assert.Equal(0, Hub.After(key));
        }

        /// <summary>L12: both module copies' BaseVo: numbers through double in any culture, JsonData kept, nulls and bad values skipped.</summary>
        [Fact]
        public void BaseVoFillsPropertiesAndSkipsBadValues()
        {
            foreach (IVo vo in new IVo[] { new MainVo(), new HotVo() })
            {
                // l is the string "12.7" and i is -3.7. Both are read as doubles and cut toward
                // zero, giving 12 and -3. The unknown key zz is ignored, and j keeps the very same
                // JsonData instance.
                JsonData data = JsonMapper.ToObject("{\"l\":\"12.7\",\"i\":-3.7,\"s\":\"x\",\"j\":{\"a\":[1,2]},\"zz\":1}");
                vo.initData(data);
                Assert.Equal(12L, vo.l);
                Assert.Equal(-3, vo.i);
                Assert.Equal("x", vo.s);
                Assert.Same(data["j"], vo.j);
                // On this second initData, "abc" cannot be read as a number, so l keeps 12, while
                // the string "7" still fills i.
                vo.initData(JsonMapper.ToObject("{\"l\":\"abc\",\"i\":\"7\",\"s\":\"y\"}"));
                Assert.Equal(12L, vo.l);
                Assert.Equal(7, vo.i);
                Assert.Equal("y", vo.s);
            }

            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE uses a comma as the decimal separator, so "12.7" still giving 12 shows
                // that numbers are read independently of culture. The previous culture is restored
                // in finally.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                foreach (IVo vo in new IVo[] { new MainVo(), new HotVo() })
                {
                    vo.s = "x";
                    // A JSON null overwrites s with null instead of being skipped, and 2.5 for i
                    // becomes 2.
                    vo.initData(JsonMapper.ToObject("{\"l\":\"12.7\",\"s\":null,\"i\":2.5}"));
                    Assert.Equal((12L, 2, (string)null), (vo.l, vo.i, vo.s));
                }
            }
            finally { CultureInfo.CurrentCulture = culture; }

            var v = new VersionDataVo();
            v.initData(JsonMapper.ToObject("{\"Code\":\"3\",\"Env\":\"dev\",\"zz\":1}"));
            Assert.Equal(3, v.Code);
            Assert.Equal("dev", v.Env);
            // Unlike BaseVo, VersionDataVo throws FormatException for "1.5" in Code. Env also
            // keeps "dev", even though the failing data holds "new".
            Assert.Throws<FormatException>(() => v.initData(JsonMapper.ToObject("{\"Code\":\"1.5\",\"Env\":\"new\"}")));
            Assert.Equal(3, v.Code);
            Assert.Equal("dev", v.Env);
        }

        /// <summary>L13: MyJson reads objects, arrays, escaped strings and raw tokens, and writes them back.</summary>
        [Fact]
        public void MyJsonParsesAndWritesBack()
        {
            // The input mixes whitespace, an exponent number, the three literals, several escapes
            // and a repeated key "o".
            IJsonNode node = MyJson.MyJson.Parse(" \r\n{ \"a\" :\t[1, -2.5e3 ,true,false,null] , \"s\":\"q\\\"\\\\\\/\\n\\u0041\", \"o\":{}, \"e\":[], \"o\":{\"k\":\"v\"} }");
            var obj = Assert.IsType<JsonNode_Object>(node);
            // Keys keep the order they first appeared in, and the repeated "o" adds no new key.
            // The written text below shows that its later value {"k":"v"} replaces the empty
            // object.
            Assert.Equal(new[] { "a", "s", "o", "e" }, obj.Keys);
            var arr = Assert.IsType<JsonNode_Array>(obj["a"]);
            // Numbers, true, false and null all become JsonNode_ValueNumber holding their raw
            // text, so -2.5e3 is not normalized.
            Assert.Equal(new[] { "1", "-2.5e3", "true", "false", "null" }, arr.ConvertAll(n => Assert.IsType<JsonNode_ValueNumber>(n).value));
            Assert.Equal("q\"\\/\nA", Assert.IsType<JsonNode_ValueString>(obj["s"]).value);
            string text = "{\"a\":[1,-2.5e3,true,false,null],\"s\":\"q\\\"\\\\/\\nA\",\"o\":{\"k\":\"v\"},\"e\":[]}";
            Assert.Equal(text, node.ToString());
            Assert.Equal(text, MyJson.MyJson.Parse(text).ToString());
            // Input that is only whitespace gives null. A truncated array, a missing colon and an
            // unknown escape each throw FormatException.
            Assert.Null(MyJson.MyJson.Parse(" \t"));
            Assert.Throws<FormatException>(() => MyJson.MyJson.Parse("[1,"));
            Assert.Throws<FormatException>(() => MyJson.MyJson.Parse("{\"a\" 1}"));
            Assert.Throws<FormatException>(() => MyJson.MyJson.Parse("\"\\x\""));
        }

        /// <summary>L14: Telepathy's queue, big-endian helpers and message.</summary>
        [Fact]
        public void TelepathyQueueAndBigEndian()
        {
            var q = new SafeQueue<int>();
            int[] all;
            int one;
            // On an empty queue, TryDequeueAll returns false but still sets all to an empty array,
            // not null.
            Assert.False(q.TryDequeueAll(out all));
            Assert.Empty(all);
            Assert.False(q.TryDequeue(out one));
            q.Enqueue(1); q.Enqueue(2); q.Enqueue(3);
            Assert.Equal(3, q.Count);
            Assert.True(q.TryDequeue(out one));
            Assert.Equal(1, one);
            // After one TryDequeue, the rest come out in enqueue order and the queue is left
            // empty.
            Assert.True(q.TryDequeueAll(out all));
            Assert.Equal(new[] { 2, 3 }, all);
            Assert.Equal(0, q.Count);

            // 258 is 0x00000102, written most significant byte first. -1 gives four 0xFF bytes.
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, Utils.IntToBytesBigEndian(258));
            Assert.Equal(new byte[] { 255, 255, 255, 255 }, Utils.IntToBytesBigEndian(-1));
            var buf = new byte[] { 9, 9, 9, 9, 9 };
            // The NonAlloc form writes only the first four bytes, so buf[4] stays 9. Reading those
            // bytes back returns -123456.
            Utils.IntToBytesBigEndianNonAlloc(-123456, buf);
            Assert.Equal(9, buf[4]);
            Assert.Equal(-123456, Utils.BytesToIntBigEndian(buf));
            // The bytes 0x80000001 read as a signed value give int.MinValue + 1.
            Assert.Equal(int.MinValue + 1, Utils.BytesToIntBigEndian(new byte[] { 0x80, 0, 0, 1 }));

            var m = new Message(5, Telepathy.EventType.Data, buf);
            // A copy of the Message keeps the id and the event type, and its data is the same
            // array, not a copy.
            var copy = m;
            Assert.Equal(5, copy.connectionId);
            Assert.Equal(Telepathy.EventType.Data, copy.eventType);
            Assert.Same(buf, copy.data);
        }
    }
}
