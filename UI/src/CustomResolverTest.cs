/*
 * Exercises MessagePack round trips for the synced collection types and their change events. Start
 * boots the App singleton. OnClick runs three checks, and each one fills a message with two
 * materials, serializes and deserializes it, and attaches OnAdd and OnRemove loggers to the
 * deserialized copy. It then adds one item and removes one so the log shows what the loggers
 * receive. Results go only to the Unity log; nothing is asserted.
 */
using UnityEngine;
using Models;
using Common;
using MessagePack;
using Material = Models.Material;

public class CustomResolverTest:MonoBehaviour
{
    private void Start()
    {
        // Starts the App singleton when the object starts, which is before any click can run the
        // checks.
        Singleton<AppCore.App>.Instance.Start();
    }

    internal void IntKeyTest()
    {
      Debug.Log("++++++++++++++ start IntKeyTest ++++++++++++++");
      IntKeySyncDictionaryTestMsg msg = new IntKeySyncDictionaryTestMsg();
      msg.Materials = new IntKeySyncDictionary<Material>();

      msg.Materials.Add(2,new Material { DefineName = "test two" });
      msg.Materials.Add(5,new Material { DefineName = "test five" });

      // Keys 2 and 5 were added before serialization and handlers go only on the deserialized
      // copy, so those two adds are never logged.
      var bytes = MessagePackSerializer.Serialize(msg);
      var retMsg = MessagePackSerializer.Deserialize<IntKeySyncDictionaryTestMsg>(bytes);

      // Handlers receive the dictionary, the key and the value typed as object, so the value is
      // cast back to Material to read DefineName.
      retMsg.Materials.OnAdd += (IIntKeySyncDictionary dic, int id, object material) =>
      {
        Debug.Log("-------------add------------");
        Debug.Log(id);
        Debug.Log(((Material)material).DefineName);
        Debug.Log("-------------add------------");

      };

      retMsg.Materials.OnRemove += (IIntKeySyncDictionary dic, int id, object material) =>
      {
        Debug.Log("-------------remove------------");
        Debug.Log(id);
        Debug.Log(((Material)material).DefineName);
        Debug.Log("-------------remove------------");
      };

      // Adds a new key and removes a key that came through deserialization, so each handler gets
      // exercised once.
      retMsg.Materials.Add(10, new Material { DefineName = "test ten" });
      retMsg.Materials.Remove(5);
      Debug.Log("++++++++++++++ end IntKeyTest ++++++++++++++");
    }

   /// <summary>
   /// Same sequence as IntKeyTest, but with string keys.
   /// </summary>
   internal void StrKeyTest()
   {
      Debug.Log("++++++++++++++ start StrKeyTest ++++++++++++++");
      StrKeySyncDictionaryTestMsg msg = new StrKeySyncDictionaryTestMsg();
      msg.Materials = new StrKeySyncDictionary<Material>();
      msg.Materials.Add("id 2", new Material { DefineName = "test two" });
      msg.Materials.Add("id 5", new Material { DefineName = "test five" });

      var bytes = MessagePackSerializer.Serialize(msg);
      var retMsg = MessagePackSerializer.Deserialize<StrKeySyncDictionaryTestMsg>(bytes);

      retMsg.Materials.OnAdd += (IStrKeySyncDictionary dic, string id, object material) =>
      {
        Debug.Log("-------------add------------");
        Debug.Log(id);
        Debug.Log(((Material)material).DefineName);
        Debug.Log("-------------add------------");

      };

      retMsg.Materials.OnRemove += (IStrKeySyncDictionary dic, string id, object material) =>
      {
        Debug.Log("-------------remove------------");
        Debug.Log(id);
        Debug.Log(((Material)material).DefineName);
        Debug.Log("-------------remove------------");
      };

      retMsg.Materials.Add("id 10", new Material { DefineName = "test ten" });
      retMsg.Materials.Remove("id 5");
      Debug.Log("++++++++++++++ end StrKeyTest ++++++++++++++");
   }

   /// <summary>
   /// List variant: items have no keys, so removal is done by index.
   /// </summary>
   internal void SyncListTest()
   {
      Debug.Log("++++++++++++++ start SyncListTest ++++++++++++++");
      SyncListTestMsg msg = new SyncListTestMsg();
      msg.Materials = new SyncList<Material>();
      msg.Materials.Add(new Material { DefineName = "test 1" });
      msg.Materials.Add(new Material { DefineName = "test 2" });

      var bytes = MessagePackSerializer.Serialize(msg);
      var retMsg = MessagePackSerializer.Deserialize<SyncListTestMsg>(bytes);

      retMsg.Materials.OnAdd += (list, toAddObj) =>
      {
        Debug.Log("-------------add------------");
        Debug.Log(((Material)toAddObj).DefineName);
        Debug.Log("-------------add------------");

      };

      retMsg.Materials.OnRemove += (list, toRemoveObj) =>
      {
        Debug.Log("-------------remove------------");
        Debug.Log(((Material)toRemoveObj).DefineName);
        Debug.Log("-------------remove------------");
      };

      retMsg.Materials.Add(new Material { DefineName = "test 3" });
      // Removes the item at index 1, which held "test 2" in the list that was serialized.
      retMsg.Materials.RemoveAt(1);
      Debug.Log("++++++++++++++ end SyncListTest ++++++++++++++");
   }
   
   /// <summary>
   /// Runs the three checks in a fixed order. An exception in one stops the checks after it.
   /// </summary>
   public void OnClick()
    {
        IntKeyTest();
        StrKeyTest();
        SyncListTest();
    }
}
