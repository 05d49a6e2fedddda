/*
 * Keeps one multicast delegate per EventKey so that handlers can be added, removed and raised by
 * key. EventKey has no members, so each instance is a distinct key compared by reference. Add and
 * Remove update the dictionary while holding a lock on it. Raise takes the current delegate under
 * that lock and invokes it after releasing it.
 */
using System;
using System.Collections.Generic;

namespace OskHook
{
    /// <summary>
    /// キーイベント
    /// </summary>
    public sealed class EventKey
    {
    }

    /// <summary>
    /// イベントマップ
    /// </summary>
    public sealed class EventSet
    {
        /// <summary>
        /// フィールド
        /// </summary>
        private Dictionary<EventKey, Delegate> eventMap;

        /// <summary>
        /// インデクサ
        /// キーイベントに設定されたハンドラを公開する
        /// </summary>
        public Delegate this[EventKey eventKey]
        {
            get
            {
                Delegate handler;

                lock (this.eventMap)
                {
                    // A key with no handlers leaves handler null, so the indexer returns null
                    // instead of throwing.
                    this.eventMap.TryGetValue(eventKey, out handler);
                }

                return handler;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EventSet()
        {
            // フィールドの初期化
            this.eventMap = new Dictionary<EventKey, Delegate>();
        }

        /// <summary>
        /// キーイベントにハンドラを追加
        /// </summary>
        public void Add(EventKey eventKey, Delegate handler)
        {
            Delegate peer;

            lock (this.eventMap)
            {
                // 既存のデリゲート参照を取得
                this.eventMap.TryGetValue(eventKey, out peer);

                // デリゲートを追加
                this.eventMap[eventKey] = Delegate.Combine(peer, handler);
            }
        }
        /// <summary>
        /// キーイベントからハンドラを削除
        /// </summary>
        public void Remove(EventKey eventKey, Delegate handler)
        {
            Delegate peer;

            lock (this.eventMap)
            {
                // 既存のデリゲート参照を取得
                if (this.eventMap.TryGetValue(eventKey, out peer))
                {
                    // デリゲートを削除して更新
                    if ((this.eventMap[eventKey] = Delegate.Remove(peer, handler)) == null)
                    {
                        // 空の集約デリゲートなら、キーとペアを削除
                        this.eventMap.Remove(eventKey);
                    }
                }
            }
        }

        /// <summary>
        /// キーイベントを送出
        /// </summary>
        public void Raise(EventKey eventKey, Object sender, EventArgs e)
        {
            Delegate handler;

            lock (this.eventMap)
            {
                // 既存のデリゲート参照を取得
                this.eventMap.TryGetValue(eventKey, out handler);
            }

            // Delegates are immutable, so Add or Remove calls made while the handlers run do not
            // change this invocation.
            if(handler != null)
            {
                // 送出
                handler.DynamicInvoke(new object[] {
                    sender,
                    e
                });
            }
        }
    }
}
