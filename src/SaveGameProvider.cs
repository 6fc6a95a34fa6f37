using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

/// <summary>
/// The saves: a file for each game and type, "&lt;game guid&gt;.&lt;type&gt;.save", under
/// Application.persistentDataPath/Saves.
/// </summary>
public static class SaveGameProvider
{
    private const string Extension = ".save";

    /// <summary>
    /// The data's fields are saved (public ones, and those marked to be); an object that the data
    /// holds in two places is one object again when loaded, and of its own type.
    /// </summary>
    private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
    {
        ContractResolver = new FieldResolver(),
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        TypeNameHandling = TypeNameHandling.Auto
    };

    private class FieldResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var members = new List<MemberInfo>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
            {
                members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsDefined(typeof(JsonIgnoreAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(JsonPropertyAttribute), false) || f.IsDefined(typeof(SerializeField), false))));
            }
            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.Readable = true;
            property.Writable = true;
            return property;
        }
    }

    /// <summary>
    /// A save file: its type, its game, when it was written, its data, and what is wrong with it.
    /// </summary>
    public class Slot
    {
        public string path;
        public ESaveType type;
        public string gameGuid;
        public DateTime FileWriteTime;
        /// <summary>
        /// The data, or null when the file can't be read.
        /// </summary>
        public SerializableSaveData ssd;
        /// <summary>
        /// What is wrong with the save, or null when nothing is.
        /// </summary>
        public string corrupted;
    }

    private static string Folder
    {
        get { return Path.Combine(Application.persistentDataPath, "Saves"); }
    }

    public static void Save(SerializableSaveData ssd, ESaveType type)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Path.Combine(Folder, ssd.gameGuid + "." + type + Extension), JsonConvert.SerializeObject(ssd, Settings));
    }

    /// <summary>
    /// Every save, newest first.
    /// </summary>
    public static List<Slot> Slots()
    {
        var slots = new List<Slot>();
        if (!Directory.Exists(Folder))
        {
            return slots;
        }
        foreach (string path in Directory.GetFiles(Folder, "*" + Extension))
        {
            string[] parts = Path.GetFileNameWithoutExtension(path).Split('.');
            ESaveType type;
            if (parts.Length != 2 || !Enum.TryParse(parts[1], out type))
            {
                continue;
            }
            var slot = new Slot { path = path, type = type, gameGuid = parts[0], FileWriteTime = File.GetLastWriteTimeUtc(path) };
            try
            {
                slot.ssd = JsonConvert.DeserializeObject<SerializableSaveData>(File.ReadAllText(path), Settings);
                slot.corrupted = SaveDataError(slot.ssd);
            }
            catch (Exception e) when (e is JsonException || e is IOException)
            {
                slot.corrupted = e.Message;
            }
            slots.Add(slot);
        }
        return slots.OrderByDescending(s => s.FileWriteTime).ToList();
    }

    /// <summary>
    /// The newest save of that type and game (of any game when gameGuid is null).
    /// </summary>
    public static Slot FindSlot(string gameGuid, ESaveType type)
    {
        return Slots().FirstOrDefault(s => s.type == type && (gameGuid == null || s.gameGuid == gameGuid));
    }

    /// <summary>
    /// The newest save of that type of the current game.
    /// </summary>
    public static Slot FindSlot(ESaveType type)
    {
        return FindSlot(Options.CurrentGameGuid, type);
    }

    /// <summary>
    /// What is wrong with the data, or null when it can be loaded.
    /// </summary>
    public static string SaveDataError(SerializableSaveData ssd)
    {
        if (ssd == null)
        {
            return "The save is empty";
        }
        if (string.IsNullOrEmpty(ssd.gameGuid) || string.IsNullOrEmpty(ssd.sceneName))
        {
            return "The save has no game or scene";
        }
        if (ssd.player == null || ssd.timeLine == null || ssd.wmNodes == null || ssd.economy == null || ssd.persons == null
            || ssd.features == null || ssd.wmNpcs == null || ssd.items == null
            || ssd.quests == null || ssd.historyEvents == null || ssd.gevents == null || ssd.mail == null)
        {
            return "The save has no game state";
        }
        return null;
    }

    /// <summary>
    /// A message for each save that can't be loaded.
    /// </summary>
    public static List<Message> CheckSaves()
    {
        return Slots().Where(s => s.corrupted != null)
            .Select(s => new Message("The save " + Path.GetFileName(s.path) + " can't be loaded: " + s.corrupted)).ToList();
    }

    public static void FreeSlot(Slot slot)
    {
        if (slot != null)
        {
            File.Delete(slot.path);
        }
    }

    public static void DeleteMenuSaveSlot()
    {
        FreeSlot(FindSlot(ESaveType.MenuAndCrash));
    }

    public static void DeleteAutoSaveSlot()
    {
        FreeSlot(FindSlot(ESaveType.Current));
    }
}
