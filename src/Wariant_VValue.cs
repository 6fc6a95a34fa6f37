/*
 * Defines the typed field values that Wariant stores and their JSON form. Each subclass holds one
 * payload in a public value field and sets its EType tag in its constructor. Serialize writes an
 * object with "type" (the tag as a number), "name" and "value", and Deserialize reads "value"
 * back. The static Create(JObject) reads "type" and "name", builds an empty instance through the
 * Create(EType, string) switch, and then lets the instance deserialize its payload, so a new type
 * needs an enum member, a subclass and a case there. ToString turns a value into display text.
 */
using System;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class VValue
{
    /// <summary>
    /// Stored in JSON as its integer position, so the order of the members is part of the saved
    /// format. Inserting or reordering members makes existing data read back as other types, while
    /// adding at the end keeps the stored numbers meaning the same. For example, Int is 2 and Float
    /// is 3.
    /// </summary>
    public enum EType
    {
        None,
        Bool,
        Int,
        Float,

        RandomInt,
        RandomFloat,

        String,
        Goods,
        QuestRef,
        PersonRef,
        TownRef,
        ItemRef,
        NpcRef,
        NpcAreaRef,
        PersonTownPlace,
        OrganizationRef,
        Building,
        CarriageLocation,
        FeatureRef,
        MailRef,
        DialogRef,
        SpanRef,
        Actions,
        PrefabRef,
        CarriageModifier,
        QuestCounterRef,
        WariantFList,
        CompanyType,
        ActionList,
        TutorialRef,
        PersonGroup,
        DateTime,
        TownDistrict,

        GameScene,
        GameOverType,
        QuestTemplateRef,
        Stat,

        GameContentFlags,
        Achievement
        
    }

    /// <summary>
    /// Key used by Wariant lookups and by "{name}" placeholders. It is set by Create, not by
    /// Deserialize.
    /// </summary>
    public string name;
    /// <summary>
    /// Set once by each subclass constructor. Wariant compares this tag, not the CLR type, when
    /// deciding whether an existing field matches.
    /// </summary>
    public EType type;

    /// <summary>
    /// The returned object must carry "type" and "name", because Create(JObject) reads them before
    /// Deserialize runs.
    /// </summary>
    public abstract JObject Serialize();

    /// <summary>
    /// Restores only the payload, because name and type are already set by Create.
    /// </summary>
    public abstract void Deserialize(JObject jObj);

    /// <summary>
    /// Protected, so only subclasses can construct it. The tag defaults to None when a subclass
    /// passes nothing.
    /// </summary>
    protected VValue(EType _type = EType.None)
    {
        type = _type;
    }

    /// <summary>
    /// Maps each tag to its subclass and sets the name, leaving the payload at the subclass's
    /// default. A tag with no case, such as a number cast from unknown JSON, logs an error and
    /// throws NotImplementedException.
    /// </summary>
    public static VValue Create(EType type, string name)
    {
        VValue value;

        switch (type)
        {
            case EType.None:
                value = new VValueNone();
                break;
            case EType.Bool:
                value = new VValueBool();
                break;
            case EType.Int:
                value = new VValueInt();
                break;
            case EType.Float:
                value = new VValueFloat();
                break;
            case EType.RandomInt:
                value = new VValueRandomInt();
                break;
            case EType.RandomFloat:
                value = new VValueRandomFloat();
                break;
            case EType.String:
                value = new VValueString();
                break;
            case EType.Goods:
                value = new VValueGoods();
                break;
            case EType.QuestRef:
                value = new VValueQuestRef();
                break;
            case EType.PersonRef:
                value = new VValuePersonRef();
                break;
            case EType.TownRef:
                value = new VValueTownRef();
                break;
            case EType.ItemRef:
                value = new VValueItemRef();
                break;
            case EType.NpcRef:
                value = new VValueNpcRef();
                break;
            case EType.NpcAreaRef:
                value = new VValueNpcAreaRef();
                break;
            case EType.PersonTownPlace:
                value = new VValuePersonTownPlace();
                break;
            case EType.OrganizationRef:
                value = new VValueOrganizationRef();
                break;
            case EType.Building:
                value = new VValueBuilding();
                break;
            case EType.CarriageLocation:
                value = new VValueCarriageLocation();
                break;
            case EType.FeatureRef:
                value = new VValueFeatureRef();
                break;
            case EType.MailRef:
                value = new VValueMailRef();
                break;
            case EType.DialogRef:
                value = new VValueDialogRef();
                break;
            case EType.SpanRef:
                value = new VValueSpanRef();
                break;
            case EType.Actions:
                value = new VValueActions();
                break;
            case EType.PrefabRef:
                value = new VValuePrefabRef();
                break;
            case EType.CarriageModifier:
                value = new VValueCarriageModifier();
                break;
            case EType.QuestCounterRef:
                value = new VValueQuestCounterRef();
                break;
            case EType.WariantFList:
                value = new VValueWariantFList();
                break;
            case EType.CompanyType:
                value = new VValueCompanyType();
                break;
            case EType.ActionList:
                value = new VValueActionList();
                break;
            case EType.TutorialRef:
                value = new VValueTutorialRef();
                break;
            case EType.PersonGroup:
                value = new VValuePersonGroup();
                break;
            case EType.DateTime:
                value = new VValueDateTime();    
                break;
            case EType.TownDistrict:
                value = new VValueTownDistrict();
                break;
            case EType.GameScene:
                value = new VValueGameScene();    
                break;
            case EType.GameOverType:
                value = new VValueGameOverType();   
                break;
            case EType.QuestTemplateRef:
                value = new VValueQuestTemplateRef();
                break;
            case EType.Stat:
                value = new VValueStat();
                break;      
            case EType.GameContentFlags:
                value = new VValueGameContentFlags();
                break;
            case EType.Achievement:
                value = new VValueAchievement();
                break;
                default:
                    Debug.LogError("Create() for vvalue '" + type + "' not implemented");
                    throw new NotImplementedException();
        }

        value.name = name;
        return value;
    }

    /// <summary>
    /// The type tag comes from T's own constructor, so no switch is needed. The new() constraint
    /// requires a public parameterless constructor, which VValueNone's internal one is not, so a
    /// VValueNone can only be made through the EType overload.
    /// </summary>
    public static T Create<T>(string name) where T : VValue, new()
    {
        T val = new T();
        val.name = name;
        return val;
    }

    /// <summary>
    /// Example: {"type":2,"name":"reward","value":50} gives tag 2, which is Int, so the result is a
    /// VValueInt named reward whose Deserialize sets its value to 50.
    /// </summary>
    public static VValue Create(JObject JObj)
    {
        EType type = (EType)JObj["type"].Value<int>();
        string name = JObj["name"].Value<string>();

        VValue value = Create(type, name);
        value.Deserialize(JObj);
        return value;
    }

    /// <summary>
    /// Display text for one value, separate from the formatting in Wariant.ApplyToText: Bool gives
    /// "Yes" or "No" here, but "true" or "false" there. A call with no argument binds to
    /// object.ToString rather than this overload, because C# prefers a candidate that needs no
    /// default filled in, so pass localize explicitly. RandomInt, RandomFloat, CarriageLocation,
    /// SpanRef and DateTime have no case here and reach the default, which throws.
    /// </summary>
    public string ToString(bool localize = false)
    {
        string h = null;

        switch (type)
        {
            // A value with no payload gives null text.
            case EType.None:
                break;
            case EType.Bool:
                h = (this as VValueBool).value ? "Yes" : "No";
                break;
            case EType.Int:
                h = (this as VValueInt).value.ToString();
                break;
            case EType.Float:
                // Uses the invariant culture, so 1.5 reads "1.5" on every locale, unlike the
                // current-culture "F1" format in ApplyToText.
                h = (this as VValueFloat).value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                break;
            case EType.String:
                h = (this as VValueString).value;
                break;
            case EType.Goods:
                h = (this as VValueGoods).value.ToString();
                break;
            case EType.QuestRef:
                h = (this as VValueQuestRef).value.questId;
                break;
            case EType.PersonRef:
                PersonRef personRef = (this as VValuePersonRef).value;
                // With no stored name, the person is looked up in the pool, and h stays null if
                // none is found. A stored name is always localized here, whatever localize says.
                if (string.IsNullOrEmpty(personRef.personName))
                {
                    Person p = Game.personPool.PersonByRef((this as VValuePersonRef).value);
                    if (p != null)
                        h = localize ? p.LocalizedName : p.name;
                }
                else
                {
                    h = UIHelper.LocalizedPersonName(personRef.personName);
                }

                break;
            case EType.TownRef:
                h = (this as VValueTownRef).value.TownName;
                // Only town names are localized by the flag here. The other reference types are
                // shown unlocalized.
                if (localize)
                    h = h.Localize(ELCategory.Name);
                break;
            case EType.ItemRef:
                h = (this as VValueItemRef).value.ToString();
                break;
            case EType.NpcRef:
                h = (this as VValueNpcRef).value.name;
                break;
            case EType.NpcAreaRef:
                h = (this as VValueNpcAreaRef).value.name;
                break;
            case EType.PersonTownPlace:
                h = (this as VValuePersonTownPlace).value.ToString();
                break;
            case EType.OrganizationRef:
                h = (this as VValueOrganizationRef).value.Name;
                break;
            case EType.Building:
                h = (this as VValueBuilding).value.ToString();
                break;
            case EType.FeatureRef:
                h = (this as VValueFeatureRef).value.ToString();
                break;
            case EType.MailRef:
                // When Obj is null, the text is null rather than an exception being thrown.
                h = (this as VValueMailRef).value.Obj?.data.name;
                break;
            case EType.DialogRef:
                h = (this as VValueDialogRef).value.Name;
                break;
            case EType.Actions:
                h =  ((VValueActions)this).value.ToString();
                break;
            case EType.PrefabRef:
                 h = ((VValuePrefabRef)this).value.Name;
                break;
            case EType.CarriageModifier:
                h = ((VValueCarriageModifier)this).value.ToString();
                break;
            case EType.QuestCounterRef:
                h = ((VValueQuestCounterRef)this).value.Obj?.name;
                break;
            case EType.WariantFList:
                h = ((VValueWariantFList)this).value.ToString();
                break;
            case EType.CompanyType:
                h = ((VValueCompanyType)this).value.ToString();
                break;
            case EType.ActionList:
                h = ((VValueActionList)this).value.ToString();
                break;
            case EType.TutorialRef:
                h = ((VValueTutorialRef)this).value.ToString();
                break;
            case EType.PersonGroup:
                h = ((VValuePersonGroup)this).value.ToString();
                break;
            case EType.TownDistrict:
                h = ((VValueTownDistrict)this).value.ToString();
                break;
            case EType.GameScene:
                h = ((VValueGameScene)this).value.ToString();
                break;
                
            case EType.GameOverType:
                h = ((VValueGameOverType)this).value.ToString();
                break;
                
            case EType.QuestTemplateRef:
                h = ((VValueQuestTemplateRef)this).value.id;
                break;
            
            case EType.Stat:
                h = ((VValueStat)this).value.ToString();
                break;
            
            case EType.GameContentFlags:
                h = ((VValueGameContentFlags)this).value.ToString();
                break;                
            
            case EType.Achievement:
                h = ((VValueAchievement)this).value.ToString();
                break;
            
            default:
                Debug.LogError("ToString() for vvalue '" + type + "' not implemented");
                throw new NotImplementedException();
        }

        return h;
    }
}

/// <summary>
/// Tag-only value with no payload: Serialize writes just the type and name, and Deserialize has
/// nothing to read. The internal constructor limits construction to this assembly.
/// </summary>
[Serializable]
public class VValueNone : VValue
{
    internal VValueNone() : base(EType.None)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
    }
}

/// <summary>
/// Stored as a JSON boolean, and a new instance is false.
/// </summary>
[Serializable]
public class VValueBool : VValue
{
    public bool value;

    public VValueBool() : base(EType.Bool)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj["value"].Value<bool>();
    }
}

/// <summary>
/// Stored as a JSON integer and starts at 0. TryToAbsorb converts between this type and VValueFloat
/// when a name matches across the two.
/// </summary>
[Serializable]
public class VValueInt : VValue
{
    public int value;

    public VValueInt() : base(EType.Int)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj["value"].Value<int>();
    }
}

/// <summary>
/// Stored as a JSON number, read back with Value&lt;float&gt;, and starts at 0.
/// </summary>
[Serializable]
public class VValueFloat : VValue
{
    public float value;

    public VValueFloat() : base(EType.Float)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj["value"].Value<float>();
    }
}

/// <summary>
/// The OptIntParam payload is converted with JObject.FromObject and read back with ToObject, so its
/// JSON shape follows that class's serializable members. ToString has no case for this type.
/// </summary>
[Serializable]
public class VValueRandomInt : VValue
{
    public OptIntParam value;

    public VValueRandomInt() : base(EType.RandomInt)
    {
        value = new OptIntParam();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject(typeof(OptIntParam)) as OptIntParam;
    }
}

/// <summary>
/// Same shape as VValueRandomInt, with an OptFloatParam payload read through the generic ToObject.
/// </summary>
[Serializable]
public class VValueRandomFloat : VValue
{
    public OptFloatParam value;

    public VValueRandomFloat() : base(EType.RandomFloat)
    {
        value = new OptFloatParam();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject< OptFloatParam>() ;
    }
}

/// <summary>
/// Starts as an empty string rather than null. ApplyToText treats this type as translatable: it
/// localizes it through the person-name path when the field name contains "name", and otherwise
/// quotes it when the text is unlocalized and contains a space.
/// </summary>
[Serializable]
public class VValueString : VValue
{
    public string value;

    public VValueString() : base(EType.String)
    {
        value = string.Empty;
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", value);
        return jObj;
    }

    public override void Deserialize(JObject JObj)
    {
        value = JObj["value"].Value<string>();
    }
}

/// <summary>
/// The enum is stored as its integer, and a new instance holds Coal.
/// </summary>
[Serializable]
public class VValueGoods : VValue
{
    public EEconomyGoodsType value;

    public VValueGoods() : base(EType.Goods)
    {
        value = EEconomyGoodsType.Coal;
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject JObj)
    {
        // The cast is unchecked, so an integer with no named member still becomes an
        // EEconomyGoodsType value, and ToString then prints it as a number.
        value = (EEconomyGoodsType)JObj["value"].Value<int>();
    }
}

/// <summary>
/// Object payload written with FromObject and read with ToObject. Both ApplyToText and ToString
/// show its questId.
/// </summary>
[Serializable]
public class VValueQuestRef : VValue
{
    public QuestRef value;

    public VValueQuestRef() : base(EType.QuestRef)
    {
        value = new QuestRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<QuestRef>();
    }
}

/// <summary>
/// ApplyToText shows value.Name, while ToString uses personName or, when that is empty, a lookup in
/// the person pool. RandomBracketsMatchFound sets value to a PersonRef built from a person UID.
/// </summary>
[Serializable]
public class VValuePersonRef : VValue
{
    public PersonRef value;

    public VValuePersonRef() : base(EType.PersonRef)
    {
        value = new PersonRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<PersonRef>();
    }
}

/// <summary>
/// Shown by TownName. RandomBracketsMatchFound creates one with townName set from a random town
/// name.
/// </summary>
[Serializable]
public class VValueTownRef : VValue
{
    public TownRef value;

    public VValueTownRef() : base(EType.TownRef)
    {
        value = new TownRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<TownRef>();
    }
}

/// <summary>
/// ApplyToText prints the payload's itemTypeUID, while ToString uses the QuestItemRef's own
/// ToString.
/// </summary>
[Serializable]
public class VValueItemRef : VValue
{
    public QuestItemRef value;

    public VValueItemRef() : base(EType.ItemRef)
    {
        value = new QuestItemRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<QuestItemRef>();
    }
}

/// <summary>
/// Shown by the asset's name in ToString. ApplyToText has no branch for this type, so its
/// placeholder is left in the text.
/// </summary>
[Serializable]
public class VValueNpcRef : VValue
{
    public WMNpcAsset value;

    public VValueNpcRef() : base(EType.NpcRef)
    {
        value = new WMNpcAsset();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<WMNpcAsset>();
    }
}

/// <summary>
/// ApplyToText resolves the payload through the NPC manager to the area's span name, while ToString
/// shows the asset's name directly.
/// </summary>
[Serializable]
public class VValueNpcAreaRef : VValue
{
    public WMNpcAreaAsset value;

    public VValueNpcAreaRef() : base(EType.NpcAreaRef)
    {
        value = new WMNpcAreaAsset();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<WMNpcAreaAsset>();
    }
}

/// <summary>
/// Object payload, shown through its own ToString.
/// </summary>
[Serializable]
public class VValuePersonTownPlace : VValue
{
    public PersonTownPlace value;

    public VValuePersonTownPlace() : base(EType.PersonTownPlace)
    {
        value = new PersonTownPlace();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<PersonTownPlace>();
    }
}

/// <summary>
/// Shown by Name. ApplyToText localizes the name only when it is not null.
/// </summary>
[Serializable]
public class VValueOrganizationRef : VValue
{
    public OrganizationRef value;

    public VValueOrganizationRef() : base(EType.OrganizationRef)
    {
        value = new OrganizationRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<OrganizationRef>();
    }
}

/// <summary>
/// The enum is stored as its integer, and no default is assigned, so a new instance holds the
/// enum's default value.
/// </summary>
[Serializable]
public class VValueBuilding : VValue
{
    public ETownBuilding value;

    public VValueBuilding() : base(EType.Building)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (ETownBuilding)jObj["value"].Value<int>();
    }
}

/// <summary>
/// The enum is stored as its integer. ToString has no case for this type and throws.
/// </summary>
[Serializable]
public class VValueCarriageLocation : VValue
{
    public ECarriageLocation value;

    public VValueCarriageLocation() : base(EType.CarriageLocation)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (ECarriageLocation)jObj["value"].Value<int>();
    }
}

/// <summary>
/// Object payload, shown through its own ToString.
/// </summary>
[Serializable]
public class VValueFeatureRef : VValue
{
    public FeatureRef value;

    public VValueFeatureRef() : base(EType.FeatureRef)
    {
        value = new FeatureRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<FeatureRef>();
    }
}

/// <summary>
/// ToString reads the name from the data of the object that Obj resolves.
/// </summary>
[Serializable]
public class VValueMailRef : VValue
{
    public MailRef value;

    public VValueMailRef() : base(EType.MailRef)
    {
        value = new MailRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<MailRef>();
    }
}

/// <summary>
/// Holds a TextAssetRef under the DialogRef tag and is shown by Name.
/// </summary>
[Serializable]
public class VValueDialogRef : VValue
{
    public TextAssetRef value;

    public VValueDialogRef() : base(EType.DialogRef)
    {
        value = new TextAssetRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<TextAssetRef>();
    }
}

/// <summary>
/// ApplyToText shows Name(localize), while ToString has no case for this type and throws.
/// RandomBracketsMatchFound replaces the payload with a SpanRef built from an area's span.
/// </summary>
[Serializable]
public class VValueSpanRef : VValue
{
    public SpanRef value;

    public VValueSpanRef() : base(EType.SpanRef)
    {
        value = new SpanRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<SpanRef>();
    }
}

/// <summary>
/// Shares the ActionSet payload with VValueActionList, and only the tag tells them apart. Wariant
/// treats different tags as different types, so one does not match the other in AddValue or
/// TryToAbsorb.
/// </summary>
[Serializable]
public class VValueActions : VValue
{
    public ActionSet value;

    public VValueActions() : base(EType.Actions)
    {
        value = new ActionSet();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<ActionSet>();
    }
}

/// <summary>
/// Shown by the payload's Name.
/// </summary>
[Serializable]
public class VValuePrefabRef : VValue
{
    public PrefabRef value;

    public VValuePrefabRef() : base(EType.PrefabRef)
    {
        value = new PrefabRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<PrefabRef>();
    }
}

/// <summary>
/// The CarriageModifiersContext payload is written with FromObject and shown through its own
/// ToString.
/// </summary>
[Serializable]
public class VValueCarriageModifier : VValue
{
    public CarriageModifiersContext value;

    public VValueCarriageModifier() : base(EType.CarriageModifier)
    {
        value = new CarriageModifiersContext();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<CarriageModifiersContext>();
    }
}

/// <summary>
/// Shown by the name of the resolved object, or null when Obj is null.
/// </summary>
[Serializable]
public class VValueQuestCounterRef : VValue
{
    public QuestCounterRef value;

    public VValueQuestCounterRef() : base(EType.QuestCounterRef)
    {
        value = new QuestCounterRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<QuestCounterRef>();
    }
}

/// <summary>
/// Holds nested Wariants, which are serialized into this value's JSON with FromObject. TryToAbsorb
/// recurses into each of them.
/// </summary>
[Serializable]
public class VValueWariantFList : VValue
{
    public WariantFList value;

    public VValueWariantFList() : base(EType.WariantFList)
    {
        value = new WariantFList();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<WariantFList>();
    }
}

/// <summary>
/// EStationCompanyType is stored as its integer and holds the enum's default until set.
/// </summary>
[Serializable]
public class VValueCompanyType : VValue
{
    public EStationCompanyType value;

    public VValueCompanyType() : base(EType.CompanyType)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (EStationCompanyType)jObj["value"].Value<int>();
    }
}

/// <summary>
/// Same payload type and JSON shape as VValueActions, under the ActionList tag.
/// </summary>
[Serializable]
public class VValueActionList : VValue
{
    public ActionSet value;

    public VValueActionList() : base(EType.ActionList)
    {
        value = new ActionSet();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<ActionSet>();
    }
}

/// <summary>
/// Object payload, shown through its own ToString.
/// </summary>
[Serializable]
public class VValueTutorialRef : VValue
{
    public TutorialRef value;

    public VValueTutorialRef() : base(EType.TutorialRef)
    {
        value = new TutorialRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<TutorialRef>();
    }
}

/// <summary>
/// Person.EGroup is stored as its integer.
/// </summary>
[Serializable]
public class VValuePersonGroup : VValue
{
    public Person.EGroup value;

    public VValuePersonGroup() : base(EType.PersonGroup)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (Person.EGroup)jObj["value"].Value<int>();
    }
}

/// <summary>
/// Added as a JSON date value and read back with Value&lt;DateTime&gt;. ToString has no case for
/// this type and throws.
/// </summary>
[Serializable]
public class VValueDateTime : VValue
{
    public DateTime value;

    public VValueDateTime() : base(EType.DateTime)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj["value"].Value<DateTime>();
    }
}

/// <summary>
/// ETownDistrict is stored as its integer.
/// </summary>
[Serializable]
public class VValueTownDistrict : VValue
{
    public ETownDistrict value;

    public VValueTownDistrict() : base(EType.TownDistrict)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (ETownDistrict)jObj["value"].Value<int>();
    }
}

/// <summary>
/// The GameSceneAsset payload is written with FromObject and shown through its own ToString.
/// </summary>
[Serializable]
public class VValueGameScene : VValue
{
    public GameSceneAsset value;

    public VValueGameScene() : base(EType.GameScene)
    {
        value = new GameSceneAsset();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<GameSceneAsset>();
    }
}

/// <summary>
/// The enum nested in NUGameOverDialog is stored as its integer, separate from VValue.EType despite
/// the shared name.
/// </summary>
[Serializable]
public class VValueGameOverType : VValue
{
    public NUGameOverDialog.EType value;

    public VValueGameOverType() : base(EType.GameOverType)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (NUGameOverDialog.EType)jObj["value"].Value<int>();
    }
}

/// <summary>
/// Shown by the template's id in ToString.
/// </summary>
[Serializable]
public class VValueQuestTemplateRef : VValue
{
    public QuestTemplateRef value;

    public VValueQuestTemplateRef() : base(EType.QuestTemplateRef)
    {
        value = new QuestTemplateRef();
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", JObject.FromObject(value));
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = jObj.GetValue("value").ToObject<QuestTemplateRef>();
    }
}

/// <summary>
/// EStat is stored as its integer.
/// </summary>
[Serializable]
public class VValueStat : VValue
{
    public EStat value;

    public VValueStat() : base(EType.Stat)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (EStat)jObj["value"].Value<int>();
    }
}

/// <summary>
/// Cast to and from int, so the stored number is whatever integer the enum value held.
/// </summary>
[Serializable]
public class VValueGameContentFlags : VValue
{
    public EGameContentFlags value;

    public VValueGameContentFlags() : base(EType.GameContentFlags)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (EGameContentFlags)jObj["value"].Value<int>();
    }
}

/// <summary>
/// EAchievement is stored as its integer and shown through the enum's ToString.
/// </summary>
[Serializable]
public class VValueAchievement : VValue
{
    public EAchievement value;

    public VValueAchievement() : base(EType.Achievement)
    {
    }

    public override JObject Serialize()
    {
        JObject jObj = new JObject();
        jObj.Add("type", (int)type);
        jObj.Add("name", name);
        jObj.Add("value", (int)value);
        return jObj;
    }

    public override void Deserialize(JObject jObj)
    {
        value = (EAchievement)jObj["value"].Value<int>();
    }
}
