/*
 * Describes one update by its torrent file, save location and state, and marks these as
 * data-contract members for serialization. Equality and hashing use only TorrentFilePath, so two
 * updates of the same torrent match in sets or dictionaries whatever their SavePath or State.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalvoTia.gRPC.Data {
    [DataContract]
    public class Update
    {
        [DataMember]
        public string TorrentFilePath { get; private set; }
        [DataMember]
        public string SavePath { get; private set; }
        [DataMember]
        public UpdateState State { get; internal set; }

        public Update(string torrentFilePath, string savePath, UpdateState state) {
            TorrentFilePath = torrentFilePath;
            SavePath = savePath;
            State = state;  
        }

        public override bool Equals(object obj) {
            bool equals = false;
            Update update = obj as Update;
            if (update != null) {
                equals = update.TorrentFilePath == TorrentFilePath;
            }
            return equals;
        }

        public override int GetHashCode()
        {
            int hashCode = 1166971765;
            // Hashes only TorrentFilePath to stay consistent with Equals; the default comparer
            // hashes a null path without throwing.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TorrentFilePath);
            return hashCode;
        }
    }
}
