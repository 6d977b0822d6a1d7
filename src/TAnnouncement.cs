/*
 * Keeps an ordered list of name/value announcement entries and can fill it from text fetched at a
 * web address. Reads, replacements and removals check the position with IndexOK, so a bad index
 * gives null or false, or is ignored, instead of throwing. Loaded pairs go through Add(name,
 * value), so they follow any entries already present.
 */
using System;
using System.Collections.Generic;
using MailSend.Other.Func;

namespace BizQQSend.AppSetting {
    /// <summary>
    /// 公告单元
    /// </summary>
    public class TAnnouncementItme : ICloneable {
        /// <summary>
        /// 名称
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public String Value { get; set; }

        /// <summary>
        /// 初始化一个新实例
        /// </summary>
        public TAnnouncementItme() {
        }

        /// <summary>
        /// 按名称和值初始化一个新实例
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public TAnnouncementItme(String name, String value) {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// 接口的成员，拷贝
        /// </summary>
        /// <returns></returns>
        public Object Clone() {
            return new TAnnouncementItme(Name, Value);
        }
    }
    /// <summary>
    /// 公告
    /// </summary>
    public class TAnnouncement {
        /// <summary>
        /// 公告项集合
        /// </summary>
        public List<TAnnouncementItme> Items { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public Int32 Count {
            get { return Items.Count; }
        }
        /// <summary>
        /// 按下标索引
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TAnnouncementItme this[Int32 index] {
            get {
                // With 3 items, index 3 or -1 fails the check and yields null, so null can mean a
                // bad index or a stored null.
                if (IndexOK(index))
                {
                    return Items[index];
                }
                return null;
            }
            set {
                if (IndexOK(index)) {
                    // This stores the given object itself, not a clone, and an out-of-range index
                    // drops the assignment silently.
                    Items[index] = value;
                }
            }
        }

        /// <summary>
        /// 初始化一个新实例
        /// </summary>
        public TAnnouncement() {
            Items = new List<TAnnouncementItme>();
        }

        /// <summary>
        /// 追加单一项
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Int32 Add(String name, String value) {
            Items.Add(new TAnnouncementItme(name, value));
            // The new item is last, so its index is Count - 1: adding to a list of 2 returns 2.
            return (Count - 1);
        }

        /// <summary>
        /// 追加单一项
        /// </summary>
        /// <param name="Item"></param>
        /// <returns>返回小于0，表示没有成功执行(原实例中不存在)，记返回项目的数量-1</returns>
        public Int32 Add(TAnnouncementItme Item) {
            Int32 Result = -1;
            // A null item is not stored and yields -1, which no valid index can equal.
            if (Item != null) {
                // Storing a clone means later changes to the caller's object don't alter the
                // stored entry.
                Items.Add((TAnnouncementItme) Item.Clone());
                Result = (Count - 1);
            }
            return Result;
        }

        /// <summary>
        /// 移除指定下标的项目
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Boolean RemoveAt(Int32 index) {
            if (this.IndexOK(index)) {
                Items.RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 从指定地址加载公告
        /// </summary>
        public void LoadAnnouncement(string Url) {
            // An empty address fetches nothing, and no existing items are ever cleared here.
            if (!CharVal.NullOrEmpty(Url)) {
                var str = NetWork.GetUrlText(Url);
                if (!CharVal.NullOrEmpty(str)) {
                    // Each '{' starts an entry: "{A}x{B}y" gives "A}x" and "B}y", and any text
                    // before the first '{' becomes a piece too.
                    var arrAnnouncement = str.Split(new[] {'{'}, StringSplitOptions.RemoveEmptyEntries);
                    if (arrAnnouncement != null && arrAnnouncement.Length > 0) {
                        foreach (string tmp in arrAnnouncement) {
                            // Only pieces with exactly two parts are added: "A}x" gives ("A","x"),
                            // while "C}" (one part once empties are dropped) or "D}e}f" (three
                            // parts) is skipped.
                            var arrPair = tmp.Split(new[] {'}'}, StringSplitOptions.RemoveEmptyEntries);
                            if (arrAnnouncement != null && arrPair.Length == 2) {
                                Add(arrPair[0], arrPair[1]);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 指定的下标合法
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Boolean IndexOK(Int32 index) {
            // The valid range is 0 to Count - 1, so on an empty list no index passes.
            return (index > -1 && index < Count);
        }
    }
}
