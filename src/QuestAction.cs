/*
 * Defines one quest effect: a typed action whose parameters sit in a positional Wariant, with code
 * to describe it as player-facing text and to carry it out against the game's managers.
 * FormWariant lays out the value slots for each action type. Text and Action read those slots back
 * by index, so all three must agree on slot order. Action runs the effect for the chosen type,
 * then, when the UI exists, may call Text to post a notification and refreshes the panels the
 * effect touched. Text rebuilds a shared substitution map on every call, and static factories
 * build common money, goods, item, attitude and quest actions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Newtonsoft.Json;

using UnityEngine;


/// <summary>
/// Serializable so it can be stored inside quest data. Clone and the copy constructor give each
/// copy a new Wariant built from the source's, instead of pointing at the same one.
/// </summary>
[System.Serializable]
public class QuestAction : ICloneable
{
	/// <summary>
	/// Unity stores enum fields by their underlying integer, so reordering or inserting members
	/// shifts the meaning of already stored values.
	/// </summary>
	public enum EType
	{
		ProvideGoods, ProvideQuestItem, 
		RemoveGoods, RemoveQuestItem,
		ProvideMoney, RemoveMoney,
		EntrainPerson, UntrainPerson,
		TakePersonControl, ReleasePersonControl,
		RemovePerson, DestroyPerson,
		ActivateWMNPC, DeactivateWMNPC,
		AttractShareHolder, DeductShareHolder,
		PlacePersonInTown,
		ActivateQuest,   FailQuest,
		ChangeAttitude,
		KidnapValuedPassenger,
		FinishEvent,
		ProvideCarriage, RemoveCarriage,
		ProvideExperience,
		EnableFeature, DisableFeature,
		PutPersonToBuilding,
		SendMail,
		None,
		ChangeTownAttitude,
		ChangePersonDialog,
		ChangeRoadDialog,
		SetRoadUnlocked,
		ChangeRoadPerson,
		StartTutorial,
		StartShareAuction,
		HirePerson, FirePerson,
		CompleteQuest,
		ChangeQDeadline,
		MoveQuestItem,
		DelayedActions,
		ChangeCounter,
		Program,
		RemoveCompany,
		StartCompanyAuction,
		KillPerson,
		FailQuestPhase, CompleteQuestPhase, CompleteQuestStep,
		SetPersonGroupFlags,
		SetQDeadline,
		ShowQuest,
		GameOver,
		SpawnQuest,
		IncreaseStat,  Notify,
        SetCounter, PlaceGoods,
		UnlockAchievement,
	}

	/// <summary>
	/// Selects the branch taken in Text, Action and FormWariant, and so decides how the walue slots
	/// are read.
	/// </summary>
	public QuestAction.EType type;

	/// <summary>
	/// Gates the notification in Action: a hidden action never posts its text, whatever the caller
	/// asks.
	/// </summary>
	public bool visible;

	/// <summary>
	/// Null or empty means Text falls back to a default template for the type. Placeholders in
	/// braces are filled in Text.
	/// </summary>
	public string text;       // text for quests notifications

	public float inDays;

	public bool delayed;

	/// <summary>
	/// Positional parameters read with ByIndex. Their order and types come from FormWariant or from
	/// the factories below, and a null result from ByIndex is treated as an absent optional slot.
	/// </summary>
	public Wariant walue;

	/// <summary>
	/// Placeholder name to replacement text, filled by the cases in Text and applied in its shared
	/// tail.
	/// </summary>
	private Dictionary<string, string> _substs = new Dictionary<string, string>();

	/// <summary>
	/// Empty text makes Text use the type's default template. The empty Wariant is filled
	/// afterwards by FormWariant or a factory.
	/// </summary>
	public QuestAction() { text = string.Empty; walue = new Wariant(); }

	/// <summary>
	/// Copies type, visibility, text and inDays, and builds a new Wariant from the other's.
	/// </summary>
	public QuestAction(QuestAction other) {
		type = other.type;
		visible = other.visible;
		text = other.text;
		inDays = other.inDays;
		walue = new Wariant(other.walue);
	}

	/// <summary>
	/// Goes through the copy constructor, so the clone gets its own Wariant.
	/// </summary>
	public object Clone() { return new QuestAction(this); }

	/// <summary>
	/// Computed and excluded from JSON. True for the types whose effect targets a single person or
	/// a person-related relation.
	/// </summary>
	[JsonIgnore]
	public bool IsPersonAction {
		get	{ return	type == EType.DestroyPerson || type == EType.RemovePerson || type == EType.KillPerson 
				|| 			type == EType.EntrainPerson || type == EType.UntrainPerson
				|| 			type == EType.HirePerson || type == EType.FirePerson
				||			type == EType.AttractShareHolder || type == EType.DeductShareHolder
				||			type == EType.TakePersonControl || type == EType.ReleasePersonControl
				||			type == EType.PlacePersonInTown
				||			type == EType.ChangeAttitude || type == EType.PutPersonToBuilding
				||			type == EType.ChangeTownAttitude
				||			type == EType.ChangePersonDialog; }
	}

	/// <summary>
	/// Builds a slash-separated menu path that groups types by category. For example, ProvideMoney
	/// gives "Provide/ProvideMoney" and KillPerson gives "Person/KillPerson". Ungrouped types fall
	/// to the default branch and return their bare name.
	/// </summary>
	public static string MenuName(EType type) {
		switch (type) {
			case EType.ProvideGoods:
			case EType.ProvideQuestItem:
			case EType.ProvideMoney:
			case EType.ProvideCarriage:
			case EType.ProvideExperience:
			case EType.PlaceGoods:			    return "Provide/" + type;
			case EType.RemoveGoods:
			case EType.RemoveQuestItem:
			case EType.RemoveMoney:
			case EType.RemoveCarriage:
			case EType.RemoveCompany:			return "Remove/" + type;
			case EType.EntrainPerson:
			case EType.UntrainPerson:
			case EType.TakePersonControl:
			case EType.ReleasePersonControl:
			case EType.RemovePerson:
			case EType.DestroyPerson:
			case EType.PlacePersonInTown:
			case EType.PutPersonToBuilding:
			case EType.ChangePersonDialog:
			case EType.HirePerson:
			case EType.FirePerson:
			case EType.KillPerson:
			case EType.SetPersonGroupFlags:	    return "Person/" + type;
			case EType.ChangeRoadDialog:
			case EType.SetRoadUnlocked:
			case EType.ChangeRoadPerson:		return "Road/" + type;
			case EType.ActivateQuest:
			case EType.FailQuest:
			case EType.CompleteQuest:
			case EType.ChangeQDeadline:
			case EType.FailQuestPhase:
			case EType.CompleteQuestPhase:
			case EType.CompleteQuestStep:
			case EType.SetQDeadline:
			case EType.ShowQuest:
			case EType.SpawnQuest:				return "Quest/" + type;
			case EType.EnableFeature:
			case EType.DisableFeature:			return "Feature/" + type;
			case EType.ActivateWMNPC:
			case EType.DeactivateWMNPC:			return "NPC/" + type;
			case EType.ChangeAttitude:
			case EType.ChangeTownAttitude:		return "Attitude/" + type;
			case EType.StartShareAuction:
			case EType.StartCompanyAuction:		return "Auction/" + type;
			case EType.ChangeCounter:
			case EType.SetCounter:				return "Counter/" + type;
			case EType.AttractShareHolder:
			case EType.DeductShareHolder:
			// These three return null instead of a path.
			case EType.DelayedActions:			return null;
			default:							return type.ToString();
		}
	}

	/// <summary>
	/// The true flag is passed to the info panel here, while the Notify action passes false.
	/// </summary>
	void ShowInfo(string str) { UIManager.instance.InfoPanel.AddText(str, true); }

	/// <summary>
	/// Uses the slot's own name as the placeholder key. With a ChangeTownAttitude Wariant formed by
	/// FormWariant, index 2 fills {person} and index 3 fills {attitude}. Dictionary.Add throws on a
	/// repeated key, which is why Text clears the map first.
	/// </summary>
	void _addSubst<T>(int idx, string txt) where T : VValue {
		T val = walue.ByIndex<T>(idx);
		_substs.Add(val.name, txt);
	}

	public string Text(Quest quest, bool past = false, bool colored = false) {
		string t = text;

		// An empty text counts as absent, so each case can supply its default template.
		if (string.IsNullOrEmpty(t)) {
			t = null;
		}

		// Cleared on every call because Action can call Text more than once on the same instance,
		// and leftover keys would make Add throw.
		_substs.Clear();

		switch (type) {
			case EType.None: {
				break;
			}
			case EType.ProvideMoney: {
				if (t == null) {
					t = "Received {money}";
				}
				// Mirrors the amount computation in Action so the shown sum matches what is paid.
				float amount = walue.ByIndex<VValueFloat>(0).value;
				VValueFloat varDelta = walue.ByIndex<VValueFloat>(1);
				// Index 1 is an optional per-day drift. It applies only when present and the quest
				// is active, scaled by the days since activation.
				if (varDelta != null && quest != null && quest.IsActive) {
					float days = Game.timeLine.GameDays - quest.timeActivated;
					float delta = days * varDelta.value;
					amount += delta;
					if (amount < 0) {
						amount = 0;
					}
					// Clamps at zero, then truncates to a multiple of 5. Example: base 100 and
					// drift -4 per day over 3.2 days gives 87.2, which is 17 fives, so 85.
					amount = 5 * (int)(amount / 5);
				}
				string moneyStr = UIHelper.MoneyToString(amount);
				// Replaced directly, not through _substs, so {money} is never highlighted even
				// when colored is set.
				t = t.Localize(ELCategory.Quest).Replace("{money}", moneyStr);
				break; 
			}
			case EType.RemoveMoney: {
				if (t == null) {
					t = "Lost {money}";
				}
				VValueFloat val = walue.ByIndex<VValueFloat>(0);
				// Factories store the removal as a positive magnitude, so negating it shows the
				// loss as a negative sum.
				string moneyStr = UIHelper.MoneyToString(-val.value);		
				t = t.Localize(ELCategory.Quest).Replace("{money}", moneyStr);
				break;
			}
			case EType.ProvideExperience: {
				if (t == null) {
					t = "Gained {experience} experience";
				}
				VValueFloat val = walue.ByIndex<VValueFloat>(0);
				// Invariant culture keeps the decimal separator fixed whatever the player's
				// locale.
				string expStr = val.value.ToString(CultureInfo.InvariantCulture);		
				t = t.Localize(ELCategory.Quest).Replace("{experience}", expStr);
				break;
			}
			case EType.ChangeAttitude: {
				if (t == null) {
					t = "{person}: {organization} attitude changed by {attitude}";
				}
				// Slot layout matches FormWariant: organization at 0, person at 1, attitude at 2.
				// A person that cannot be found gives an empty name instead of failing.
				Person person = Game.personPool.PersonById(walue.ByIndex<VValuePersonRef>(1).value.personUID);
				string organization = walue.ByIndex<VValueOrganizationRef>(0).value.Name.Localize(ELCategory.Name);
				string personStr = person != null ? person.LocalizedName : string.Empty;
				// The attitude is multiplied by 100 before signed formatting, so a stored 0.05 is
				// shown as 5 with its sign.
				string attitudeStr = UIHelper.NumberWithSignToString(walue.ByIndex<VValueFloat>(2).value * 100f);
				t = t.Localize(ELCategory.Quest).Replace("{person}", personStr);
				t = t.Replace("{organization}", organization);
				t = t.Replace("{attitude}", attitudeStr);
				break;
			}
			case EType.ChangeTownAttitude: {
                TownRef townRef = walue.ByIndex<VValueTownRef>(0).value;
				int radius = walue.ByIndex<VValueInt>(1).value;
				PersonRef personRef = walue.ByIndex<VValuePersonRef>(2).value;
                // With no person (UID -1) nothing is queued and the given text is kept as it is.
                // An empty text then yields an empty result.
                if (personRef.personUID != -1)
                {
					string townsStr = null;
					WorldMapTown town = Game.wmNodeManager.GetTown(townRef.townName);
					if (town != null) {
						// Takes the towns within radius of the town's parent node, plus that node
						// itself, which is the same set Action changes. Example: neighbours A and
						// B plus centre C give "A, B, C", with the centre last.
						List<int> ids = Game.wmNodeManager.TownsByRadius(town.ParentId, radius, 1);
						ids.Add(town.ParentId);
						foreach (int id in ids) {
							WorldMapTown tn = Game.wmNodeManager.GetTown(id);
							string str = tn.Name.Localize(ELCategory.Name);
							townsStr = townsStr == null ? str : (townsStr + ", " + str);
						}
					}
					// The default template is used only when at least one town name was found.
					if (t == null && townsStr != null) {
						t = "{person}: {townNames} attitude changed by {attitude}";
					}
					if (townsStr != null) {
						// Queues {person}, {townNames} and {attitude}. The first and last keys
						// come from slot names, so renaming those slots in FormWariant would break
						// the default template.
						_addSubst<VValuePersonRef>(2, Game.personPool.PersonByRef(personRef).LocalizedName);
						_substs.Add("townNames", townsStr);
						_addSubst<VValueFloat>(3, UIHelper.NumberWithSignToString(walue.ByIndex<VValueFloat>(3).value * 100f));
					}
                }
				break;
			}
			case EType.ProvideGoods: {
				EEconomyGoodsType goodsType = walue.ByIndex<VValueGoods>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				string goodsstr = EconomyGoods.Localized(goodsType, quantity);
				// Queued in _substs, so {goods} is filled after the template is localized and is
				// highlighted when colored is set.
				_substs.Add("goods", goodsstr);
				if (t == null) {
					t = "Obtained {goods}";
				}
				break;
			}
			case EType.RemoveGoods: {
				EEconomyGoodsType goodsType = walue.ByIndex<VValueGoods>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				string goodsstr = EconomyGoods.Localized(goodsType, quantity);
				_substs.Add("goods", goodsstr);
				if (t == null) {
					t = "Lost {goods}";
				}
				break;
			}
			case EType.ProvideQuestItem:
			case EType.ProvideCarriage:
			case EType.MoveQuestItem: {
				QuestItemRef itemType = walue.ByIndex<VValueItemRef>(0).value;
				ItemContext context = ItemDataBase.GetItemContext(itemType.itemTypeUID);
				int quantity = walue.ByIndex<VValueInt>(1).value;
				// Quantity 1 shows just the name. Any other quantity appends " x N", for example "
				// x 3".
				string itemstr = context.name.Localize(ELCategory.Name) + (quantity == 1 ? string.Empty : " x " + quantity);
				_substs.Add("item", itemstr);
				if (t == null) {
					// MoveQuestItem gets a default only when the hero is the source (slot 2) or
					// the target (slot 3). A move between two other persons leaves t null, and
					// Text returns empty.
					if (type == EType.MoveQuestItem) {
						if (walue.ByIndex<VValuePersonRef>(2).value.personUID == Game.personPool.Hero().UID) {
							t = "Lost {item}";
						}
						else if (walue.ByIndex<VValuePersonRef>(3).value.personUID == Game.personPool.Hero().UID) {
							t = "Obtainted {item}";
						}
					}
					else {
						t = "Obtainted {item}";
					}
				}
				break;
			}
			case EType.RemoveQuestItem: {
				QuestItemRef itemType = walue.ByIndex<VValueItemRef>(0).value;
				// Resolves the item with GetItem instead of GetItemContext; only its name is used.
				var item = ItemDataBase.GetItem(itemType.itemTypeUID);
				int quantity = walue.ByIndex<VValueInt>(1).value;
				string itemstr = item.name.Localize(ELCategory.Name)
					+ (quantity == 1 ? string.Empty : " x " + quantity);
				_substs.Add("item", itemstr);

				if (t == null) {
					t = "Lost {item}";
				}
				break;
			}
			case EType.StartShareAuction: {
				TownRef town = walue.ByIndex<VValueTownRef>(0).value;
				int shares = walue.ByIndex<VValueInt>(1).value;
				float days = walue.ByIndex<VValueFloat>(2).value;
				if (t == null) {
					t = "NPRC Share Auction started for {days} days in {townName}, {shares} shares auctioned";
				}
				// These three values are replaced directly, so none of them is highlighted.
				t = t.Localize(ELCategory.Quest).Replace("{days}", days.ToString());
				t = t.Replace("{townName}", town.TownName.Localize(ELCategory.Name));
				t = t.Replace("{shares}", shares.ToString());
				break;
			}
			case EType.RemoveCompany: {
				EStationCompanyType companyType = walue.ByIndex<VValueCompanyType>(0).value;
				int count = walue.ByIndex<VValueInt>(1).value;
				StationCompanyContext context = StationCompany.GetContext(companyType);
				if (t == null) {
					t = "Lost {company}";
				}
				string basestr = context.name.Localize(ELCategory.Name);
				// The count appears only when above 1, for example "name x 2". Counts of 0 or 1
				// show the bare name.
				t = t.Localize(ELCategory.Quest).Replace("{company}", count > 1 ? basestr + " x " + count : basestr);
				break;
			}
			default: {
				break;
			}
		}

		// Localizes the final template before substituting, a second time for cases already
		// localized above, so translated templates keep their placeholders.
		if (t != null) {
			t = t.Localize(ELCategory.Quest);
			foreach (KeyValuePair<string, string> subst in _substs) {
				string from = "{" + subst.Key + "}";
				string to = subst.Value;
				if (colored) {
					to = to.SetColor(UIHelper.ClrHighlight);
				}
				t = t.Replace(from, to);
			}
			// Counter tokens take the form {@name}. The scan runs only when such a token is
			// present, replaces every known counter, and leaves unknown names as they are.
			if (t.Contains("{@")) {
				Dictionary<string, QuestCounter> counters = Game.questManager.QuestCounters();
				foreach (QuestCounter qc in counters.Values) {
					t = t.Replace("{@" + qc.name + "}", qc.counter.ToString());
				}
			}
		}
		else {
			// No template at all yields an empty string, never null.
			t = string.Empty;
		}

		return t;
	}

	/// <summary>
	/// Carries out the effect for type. The notify flag starts as the caller's request combined
	/// with visible, and cases clear it when nothing happened or the effect is reported another
	/// way. The panel flags record which panels to refresh; they are applied once after the switch,
	/// and only when the UI manager exists. When given, quest supplies the payment category and
	/// elapsed days for money, and lets quest cases refuse to target their own quest.
	/// </summary>
	public void Action(bool notify = true, Quest quest = null) {
		// Money paid or charged outside a quest is booked as QuestOther.
		EPayment paymentType = quest != null ? quest.AbstractIncomeType : EPayment.QuestOther;
		notify &= visible;

		bool updatePanelTop = false;
		bool updatePanelTrainInfo = false;
		bool rebuildCharacterPanel = false;

		switch (type) {
			case EType.ProvideGoods: {
				#region
				// Without an economy manager the case exits before notify is cleared and before
				// any panel flag is set.
				if (Game.economyManager == null) {
					break;
				}
				EEconomyGoodsType goodsType = walue.ByIndex<VValueGoods>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				List<int> newIdList = Game.player.AddGoods(goodsType, quantity);
				if (newIdList.Count == 0) { 
					notify = false;
				}
				
				// Goods gains never produce the text notification, whatever the result above.
				notify = false; // always for goods
				updatePanelTrainInfo = true;
				break;
				#endregion
			}
			case EType.PlaceGoods: {
				#region
				if (Game.economyManager == null) {
					break;
				}
				EEconomyGoodsType goodsType = walue.ByIndex<VValueGoods>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				TownRef town = walue.ByIndex<VValueTownRef>(2).value;
				int townId = town.TownId;
				// A town ID of -1 skips the transfer. A negative quantity takes goods from the
				// town platform; any other quantity adds them to the player's platform in that
				// town.
				if (townId != -1) {
					if (quantity < 0) {
						Game.itemManager.RemoveEconomyItemsFromTownPlatform(goodsType, quantity, town.TownId);
					}
					else {
						Game.player.AddGoodsToPlayerPlatformInTown(goodsType, quantity, town.TownId);
					}
				}
				
				updatePanelTrainInfo = true;
				break;
				#endregion
			}
			case EType.RemoveGoods: {
				#region
				// Cleared first so that DeleteGoods is also told not to notify.
				notify = false;
				if (Game.economyManager == null) {
					break;
				}
				EEconomyGoodsType goodsType = walue.ByIndex<VValueGoods>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				Game.player.DeleteGoods(goodsType, quantity, false, notify);
				
				updatePanelTrainInfo = true;
				break;
				#endregion
			}
			case EType.ProvideQuestItem: {
				#region
				QuestItemRef itemType = walue.ByIndex<VValueItemRef>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				// The returned list holds the IDs of newly created items; an empty list means
				// nothing was added and nothing is reported.
				List<int> newIdList = Game.itemManager.AddQuestItem(itemType.itemTypeUID, quantity, Game.IsStation);
				if (newIdList.Count == 0) { 
					notify = false;
					break;
				}
				break;
				#endregion
			}
			case EType.RemoveQuestItem: {
				#region
				QuestItemRef itemType = walue.ByIndex<VValueItemRef>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				int removed = Game.itemManager.RemoveQuestItem(itemType.itemTypeUID, quantity);
				// A count of zero means no item of that type was removed, so nothing is reported.
				if (removed == 0) {
					notify = false;
					break;
				}
				break;
				#endregion
			}
			case EType.MoveQuestItem: {
				#region
				QuestItemRef itemType = walue.ByIndex<VValueItemRef>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				PersonRef from = walue.ByIndex<VValuePersonRef>(2).value;
				PersonRef to = walue.ByIndex<VValuePersonRef>(3).value;
				Person fromP = Game.personPool.PersonByRef(from);
				Person toP = Game.personPool.PersonByRef(to);
				// Nothing moves unless both persons resolve and both end up with a character.
				if (fromP != null && toP != null) {
					// Records which characters did not exist yet, so that only those temporary
					// ones are removed again after the transfer.
					bool tempf = fromP.character == null;
					bool tempt = toP.character == null;
					fromP.SpawnCharacter(false);
					toP.SpawnCharacter(false);
					if (fromP.character != null && toP.character != null) {
						int left = quantity;
						// Copies the ID list because moving whole items below changes the source
						// collection while it is being walked. The hero's items come from the hero
						// chest; anyone else's come from their character inventory.
						var items = new List<int>(fromP == Game.personPool.Hero() 
							? Game.player.HeroChest.Items : fromP.character.Inventory.Items);
						foreach (int id in items) {
							var it = Game.itemManager.ItemById(id);
							if (it == null) {
								continue;
							}
							if (it.BaseTypeID != itemType.itemTypeUID) {
								continue;
							}
							IItemable popped = null;
							// A stack larger than what is still needed is split with Pop;
							// otherwise the whole item moves. Example: with 5 needed and stacks of
							// 3 and 4, the 3 moves whole, leaving 2, then 2 are popped from the 4.
							if (it.Count > left) {
								popped = ((IStackable)it).Pop(left);
							}
							else {
								popped = it;
								if (fromP == Game.personPool.Hero()) {
									Game.player.HeroChest.RemoveItem(it, -1, false);
								}
								else {
									fromP.character.Inventory.RemoveItem(it, -1, false);
								}
							}
							if (toP == Game.personPool.Hero()) {
								Game.player.HeroChest.AddItem(popped);
							}
							else {
								toP.character.Inventory.AddItem(popped);
							}
							left -= popped.Count;
							if (left == 0) {
								break;
							}
						}
						// A partial move, when the source held too few items of the type,
						// suppresses the notification.
						if (left != 0) {
							notify = false;
						}
						if (tempf) {
							fromP.RemoveCharacter();
						}
						if (tempt) {
							toP.RemoveCharacter();
						}
						// Moving the share item refreshes the top panel. It also opens the shares
						// dialog when the hero or the enemy shareholder is one of the two sides.
						if (itemType.itemTypeUID == Game.economyManager.shareManager.ShareItem.itemTypeUID) {
							Person enemyHolder = Game.economyManager.shareManager.EnemyShareHolder();
							Person hero = Game.personPool.Hero();
							if (toP == hero || fromP == hero || toP == enemyHolder || fromP == enemyHolder) {
								UIManager.instance.SharesDialog.FirstModalShow();
							}
							updatePanelTop = true;
						}
					}
				}
				break;
				#endregion
			}
			// Creates quantity player-owned carriages. Each goes onto the user train, into the
			// current station's market or repair line, or into a town depot's stored data.
			case EType.ProvideCarriage: {
				#region
				var itemType = walue.ByIndex<VValueItemRef>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				var loc = walue.ByIndex<VValueCarriageLocation>(2).value;
				// OnTrain uses the current town; every other location reads the town from slot 3.
				var town = loc == ECarriageLocation.OnTrain 
					? Game.wmNodeManager.CurrentTown 
					: Game.wmNodeManager.GetTown(walue.ByIndex<VValueTownRef>(3).value.TownId);
				// Slot 4 is an optional modifier; when it is absent, null modifiers are applied.
				var varm = walue.ByIndex<VValueCarriageModifier>(4);
				var mc = varm != null ? varm.value : null;
				for (int i = 0; i < quantity; ++i) {
					// Resolves the holder again for each unit. An unknown item type creates
					// nothing for that unit and logs nothing.
					var h = ItemDataBase.GetItem<CarriageHolder, CarriageContext>(itemType.itemTypeUID);
					if (h != null) {
						h.Context.itemUID = itemType.itemTypeUID;
						var c = Carriage.Factory.Instance.CreateModel(h.Context);
						c.IsOwnedByPlayer = true;
						CarriageData d = new CarriageData { modifiersContext = mc };
						c.ApplyModifiers(d);
						Carriage tender = null;
						// A locomotive whose context names a tender (ID not -1) also gets the
						// tender built and attached as its contained carriage.
						if (c.CarriageType == ECarriageType.Locomotive && h.Context.tenderCarriage.itemTypeUID != -1) {
							var tenderHolder = ItemDataBase.GetItem<CarriageHolder, CarriageContext>(h.Context.tenderCarriage.itemTypeUID);
							if (tenderHolder != null) {
								tenderHolder.Context.itemUID = h.Context.tenderCarriage.itemTypeUID;
								tender = Carriage.Factory.Instance.CreateModel(tenderHolder.Context);
								tender.IsOwnedByPlayer = true;
								c.ContainableCarriage = tender;
							}
						}
						// Locomotives are refused on the train. The error is logged and the rest
						// of this unit, including view creation, is skipped.
						if (loc == ECarriageLocation.OnTrain) {
							if (c.CarriageType == ECarriageType.Locomotive) {
								Debug.LogError("Can't add locomotive to user train by QuestAction!");
								continue;
							}
							if (Station.Instance != null) {
								var sc = Station.Instance.Context;
								// Places the carriage at the hangar bone, offset 100 units along
								// the bone's rotated negative x axis. This happens only when a
								// station instance exists.
								c.Position = sc.hangarTrainBonePosition + sc.hangarTrainBoneRotation * new Vector3(-100, 0, 0);
							}
							Singleton<CarriageManager>.instance.Add(c);
							// The index equals the current count, so the carriage is appended
							// after the last one.
							Train.userTrain.AddCarriageAtPosition(c, Train.userTrain.Count);
						}
						else if (Game.IsStation && Game.wmNodeManager.CurrentTown == town) {
							Singleton<CarriageManager>.instance.Add(c);
							if (tender != null) {
								Singleton<CarriageManager>.instance.Add(tender);
							}
							ICallbackProvider provider = loc == ECarriageLocation.Depot_Repair_Line
								? Singleton<StationCarriageManager>.instance.OwnershipProvider
								: Singleton<StationCarriageManager>.instance.MarketProvider;
							provider.AddAtPosition(c, 0);
						}
						else {
							// Anywhere else, the carriage and tender are turned into carriage data
							// and stored in that town's depot, flagged as in repair for
							// Depot_Repair_Line.
							var dataCarr = new CarriageDataContainer();
							dataCarr.carriages.Add(OwnershipHelper.CollectDataFromCarriage(c));
							if (tender != null) {
								dataCarr.carriages.Add(OwnershipHelper.CollectDataFromCarriage(tender));
							}
							var inRepair = loc == ECarriageLocation.Depot_Repair_Line;
							town.Depo.AddCarriage(dataCarr, inRepair);
						}
						// Views are created only at a station, and only for carriages that went
						// onto the train or into the current town.
						var makevc = Game.IsStation && 
							(loc == ECarriageLocation.OnTrain || Game.wmNodeManager.CurrentTown == town);
						if (makevc) {
							if (Game.IsStation) {
								StationCarriageView stationView;
								StationCarriageController stationController;
								// The contained tender gets its own station view and controller,
								// with the carriage passed as the last argument.
								Carriage.Factory.Instance.CreateStationVC(c, out stationView, out stationController, null);
								if (c.ContainableCarriage != null) {
									Carriage.Factory.Instance.CreateStationVC(
										c.ContainableCarriage, out stationView, out stationController, c);
								}
							}
							else {
								CarriageView view;
								CarriageController controller;
								Carriage.Factory.Instance.CreateViewController(c, out view, out controller, true, 0, null);
								if (c.ContainableCarriage != null) {
									Carriage.Factory.Instance.CreateViewController(
										c.ContainableCarriage, out view, out controller, true, 0, null);
								}
							}
			                UIManager.instance.CharacterPanel.Rebuild(true);
						}
					}
				}
				if (quantity == 0) {
					notify = false;
				}
				// Carriage gains never notify, whatever the quantity.
				notify = false;
				updatePanelTrainInfo = true;
				break;
				#endregion
			}
			// Removes carriages of the item type one per pass, first from the user train, until
			// quantity reaches zero.
			case EType.RemoveCarriage: {
				#region
				var itemType = walue.ByIndex<VValueItemRef>(0).value;
				int quantity = walue.ByIndex<VValueInt>(1).value;
				while (quantity > 0) {
					bool removed = false;
					foreach (Carriage c in Train.userTrain.Carriages) {
						if (c.BaseTypeID == itemType.itemTypeUID) {
							Train.userTrain.RemoveCarriage(c);
							Singleton<CarriageManager>.instance.Remove(c);
							c.Destroy();
							removed = true;
							--quantity;
							// Breaking right after a removal avoids changing the train's carriage
							// collection while it is being enumerated.
							break;
						}
					}
					if (removed) {
						continue;
					}
					// Once the train has no match left, at most one player-owned carriage of the
					// type is taken from the carriage manager. The loop then ends, whatever
					// quantity remains.
					var list = Singleton<CarriageManager>.instance.Entities();
					foreach (var c in list) {
						if (c.BaseTypeID == itemType.itemTypeUID && c.IsOwnedByPlayer) {
							Singleton<CarriageManager>.instance.Remove(c);
							c.Destroy();
							--quantity;
							break;
						}
					}
					break;
				}
				notify = false;
				updatePanelTrainInfo = true;
				break;
				#endregion
			}
			case EType.ProvideMoney: {
				#region
				// Same drift, clamp and rounding as in Text. The result is paid under the payment
				// category chosen above.
				float amount = walue.ByIndex<VValueFloat>(0).value;
				VValueFloat varDelta = walue.ByIndex<VValueFloat>(1);
				if (varDelta != null && quest != null && quest.IsActive) {
					float days = Game.timeLine.GameDays - quest.timeActivated;
					float delta = days * varDelta.value;
					amount += delta;
					if (amount < 0) {
						amount = 0;
					}
					amount = 5 * (int)(amount / 5);
				}
				Game.player.ChangeMoney(amount, paymentType);
				break;
				#endregion
			}
			case EType.RemoveMoney: {
				#region
				// Forces a non-positive change whatever sign is stored: 50 or -50 both become -50.
				float amount = -walue.ByIndex<VValueFloat>(0).value;
				if (amount > 0) {
					amount = -amount;
				}
				Game.player.ChangeMoney(amount, paymentType);
				notify = false;
				break;
				#endregion
			}
			case EType.ProvideExperience: {
				#region
				// Only team members that currently have a character share the reward.
				List<Character> team = new List<Character>();
				foreach (int personUID in Game.personPool.data.team) {
					Person person = Game.personPool.PersonById(personUID);
					if (person == null || person.character == null) {
						continue;
					}
					team.Add(person.character);
				}
				if (team.Count > 0) {
					// The amount is split evenly: 300 among 3 characters gives 100 each. An empty
					// team gets nothing, and no division by zero occurs.
					float experience = walue.ByIndex<VValueFloat>(0).value / team.Count;
					foreach (Character ch in team) {
						ch.GainFreeExperience(experience);
					}
				}
				notify = false;
				break;
				#endregion
			}
			case EType.EntrainPerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				var p = Game.personPool.PersonById(ID);
				if (p != null) {
					p.Entrain(false);
				}
				
				// The panel rebuild is deferred to the end of Action and happens only at a
				// station.
				rebuildCharacterPanel = true;
				break;
				#endregion
			}
			case EType.UntrainPerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				var p = Game.personPool.PersonById(ID);
				if (p != null) {
					p.Untrain(false);
				}
				
				rebuildCharacterPanel = true;
				break;
				#endregion
			}
			case EType.HirePerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				var p = Game.personPool.PersonById(ID);
				if (p != null) {
					p.Hire();
				}
				
				rebuildCharacterPanel = true;
				break;
				#endregion
			}
			case EType.FirePerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				var p = Game.personPool.PersonById(ID);
				if (p != null) {
					p.Fire();
				}
				
				rebuildCharacterPanel = true;
				break;
				#endregion
			}
			case EType.TakePersonControl: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				var p = Game.personPool.PersonById(ID);
				if (p != null) {
					p.IsPlayerControlled = true;
				
					// The panel is rebuilt right away, and only when outside the world map.
					if (UIManager.IsAlive && !Game.IsWorldMap) {
						UIManager.instance.CharacterPanel.Rebuild(false);
					}
				}
				break;
				#endregion
			}
			case EType.ReleasePersonControl: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				var p = Game.personPool.PersonById(ID);
				if (p != null) {
					p.IsPlayerControlled = false;

					if (UIManager.IsAlive && !Game.IsWorldMap) {
						UIManager.instance.CharacterPanel.Rebuild(false);
					}
				}
				break;
				#endregion
			}
			case EType.RemovePerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				// Remove, destroy and kill each pass the UID straight to the person pool, with no
				// lookup or null check here.
				Game.personPool.RemovePerson(ID);
				break;
				#endregion
			}
			case EType.DestroyPerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				Game.personPool.DestroyPerson(ID);
				break;
				#endregion
			}
			case EType.KillPerson: {
				#region
				int ID = walue.ByIndex<VValuePersonRef>(0).value.personUID;
				Game.personPool.OnPersonKilled(ID);
				break;
				#endregion
			}
			case EType.KidnapValuedPassenger: {
				#region
				float minPrice = walue.ByIndex<VValueFloat>(0).value;
				// Destroys at most one person: the first controlled passenger whose hire price
				// reaches the minimum and who is on the train, or in the current town while at a
				// station.
				foreach  (int pUID in Game.personPool.data.controlled) {
					var person = Game.personPool.PersonById(pUID);
					if (person != null 
					&& (person.group & Person.EGroup.Passenger) != 0
					&& person.priceForHire >= minPrice) {
						if (person.IsInTrain || (Game.IsStation 
						&& person.IsInTown(Game.player.CurrentTownName))) {
							Game.personPool.DestroyPerson(person.UID);
							break;
						}
					}
				}
				break;
				#endregion
			}
			case EType.ActivateWMNPC: {
				#region
				WMNpcAsset npc = walue.ByIndex<VValueNpcRef>(0).value;
				WMNpcAreaAsset area = walue.ByIndex<VValueNpcAreaRef>(1).value;
				PersonRef person = walue.ByIndex<VValuePersonRef>(2).value;
				VValueFloat varD = walue.ByIndex<VValueFloat>(3);
				// Duration defaults to 0 when slot 3 is absent. The person list is passed only for
				// a real person UID; otherwise null is passed.
				float duration = varD != null ? varD.value : 0f;
				var pls = person.personUID != -1 ? new PersonRefFList { person } : null;
				Game.wmNpcManager.CreateNpc(area, npc, duration, pls, string.Empty, false);
				break;
				#endregion
			}
			case EType.DeactivateWMNPC: {
				#region
				WMNpcAsset npc = walue.ByIndex<VValueNpcRef>(0).value;
				WMNpcAreaAsset area = walue.ByIndex<VValueNpcAreaRef>(1).value;
				Game.wmNpcManager.DeleteNpc(area, npc, false);
				break;
				#endregion
			}
			case EType.ChangeAttitude: {
				#region
				OrganizationRef orgRef = walue.ByIndex<VValueOrganizationRef>(0).value;
				PersonRef personRef = walue.ByIndex<VValuePersonRef>(1).value;
				float att = walue.ByIndex<VValueFloat>(2).value;
				var vart = walue.ByIndex<VValueBool>(3);
				// noSpread is optional. When it is absent, the change is allowed to spread,
				// because the third argument is true.
				bool noSpread = vart != null && vart.value;
                if (personRef.personUID != -1)
                {
					orgRef.ChangeAttitude(att, personRef.personUID, !noSpread);
                }
				// Attitude changes are never reported as text, but the top panel is refreshed.
				notify = false;
				updatePanelTop = true;
				break;
				#endregion
			}
			case EType.ChangeTownAttitude: {
				#region
				TownRef townRef = walue.ByIndex<VValueTownRef>(0).value;
				int radius = walue.ByIndex<VValueInt>(1).value;
				PersonRef personRef = walue.ByIndex<VValuePersonRef>(2).value;
				float att = walue.ByIndex<VValueFloat>(3).value;
				var vart = walue.ByIndex<VValueBool>(4);
				bool noSpread = vart != null && vart.value;
                // Changes the government organization of every town in the same set that Text
                // lists: the parent node and the towns within radius of it.
                if (personRef.personUID != -1) {
					WorldMapTown town = Game.wmNodeManager.GetTown(townRef.TownName);
					if (town != null) {
						List<int> ids = Game.wmNodeManager.TownsByRadius(town.ParentId, radius, 1);
						ids.Add(town.ParentId);
						foreach (int id in ids) {
							WorldMapTown tn = Game.wmNodeManager.GetTown(id);
							Organization org = tn.government.Org;
							org.ChangeAttitude(att, personRef.personUID, !noSpread);
						}
					}
					// Logs the colored description. This is the only textual output, since notify
					// is cleared below.
					Debug.Log("<color=blue>" + Text(quest, true, true) + "</color>");
                }
				notify = false;
				updatePanelTop = true;
				break;
				#endregion
			}
			case EType.ChangePersonDialog: {
				#region
				PersonRef personRef = walue.ByIndex<VValuePersonRef>(0).value;
				TextAssetRef dialog = walue.ByIndex<VValueDialogRef>(1).value;
                if (personRef != null && personRef.personUID != -1 && dialog != null)
                {
                    Person person = Game.personPool.PersonByRef(personRef);
                    if (person != null)
                    {
						// Stores a new dialog reference. The argument list replaces the old one
						// only when non-empty, so an empty or absent list keeps earlier arguments.
						person.dialog = new TextAssetRef(dialog);
						var varw = walue.ByIndex<VValueWariantFList>(2);
						if (varw != null) {
							WariantFList wf = varw.value;
							if (wf.Count > 0) {
								person.dialogWArgs = new WariantFList(wf);
							}
						}
                    }
                }
				break;
				#endregion
			}
			case EType.SetPersonGroupFlags: {
				#region
				PersonRef personRef = walue.ByIndex<VValuePersonRef>(0).value;
				Person.EGroup groupFlags = walue.ByIndex<VValuePersonGroup>(1).value;
                if (personRef != null && personRef.personUID != -1)
                {
                    Person person = Game.personPool.PersonByRef(personRef);
                    if (person != null)
                    {
						// Replaces the whole flag set rather than adding flags to it.
						person.group = groupFlags;
					}
				}
				break;
				#endregion
			}
			case EType.PlacePersonInTown: {
				#region
				PersonTownPlace place = walue.ByIndex<VValuePersonTownPlace>(0).value;
				TownRef town = walue.ByIndex<VValueTownRef>(1).value;
				var ptl = Game.personPool.GetTownLocation(town.TownName);
				// Records the place in the town's person location first, then spawns the person's
				// view only when the player is at the station of that town.
				ptl.AddPlace(place, true, true);
				if (Game.IsStation && Game.wmNodeManager.CurrentNodeId == town.TownId) {						
					Person p = Game.personPool.PersonById(place.personUID);
					if (p != null) {
						p.SpawnView(true);
					}
				}
				
				break;
				#endregion
			}
			case EType.PutPersonToBuilding: {
				PersonRef personRef = walue.ByIndex<VValuePersonRef>(0).value;
				TownRef townRef = walue.ByIndex<VValueTownRef>(1).value;
				ETownBuilding buildingType = walue.ByIndex<VValueBuilding>(2).value;
				#region
                if (personRef.personUID != -1)
                {
					WorldMapTown town = Game.wmNodeManager.GetTown(townRef.townName);
					if (town != null) {
						// Assigns the person to the building of that type in the named town. An
						// unknown town or a UID of -1 changes nothing.
						BuildingData buildingData = town.BuildingData(buildingType);
						buildingData.person = new PersonRef(personRef);
					}
                }
				break;
				#endregion
			}
			case EType.ShowQuest: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
                // Refuses to target the quest that owns this action and logs an error instead. The
                // same guard repeats in the activate, complete and fail cases.
                if (quest != null && quest.id == qr.questId)
                {
					Debug.LogError("Looped QuestAction in quest " + quest.id);
                }
                else
                {
					Game.questManager.ShowQuest(qr.questId);
				}
				break;
				#endregion
			}
			case EType.ActivateQuest: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
                if (quest != null && quest.id == qr.questId)
                {
					Debug.LogError("Looped QuestAction in quest " + quest.id);
                }
                else
                {
					Game.questManager.ActivateQuest(qr.questId);
				}
				break;
				#endregion
			}
			case EType.CompleteQuest: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
                if (quest != null && quest.id == qr.questId)
                {
					Debug.LogError("Looped QuestAction in quest " + quest.id);
                }
                else
                {
					Game.questManager.CompleteQuest(qr.questId);
				}
				break;
				#endregion
			}
			case EType.FailQuest: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
                if (quest != null && quest.id == qr.questId)
                {
					Debug.LogError("Looped QuestAction in quest " + quest.id);
                }
                else
                {
					Game.questManager.FailQuest(qr.questId);
				}
				break;
				#endregion
			}
			case EType.SpawnQuest: {
				#region
				var qt = walue.ByIndex<VValueQuestTemplateRef>(0).value;
				var vs = walue.ByIndex<VValueBool>(1);
				// Show and activate default to true when their slots are absent. The arguments
				// default to an empty list, which is passed by ref to the template builder.
				bool show = vs == null || vs.value;
				var va = walue.ByIndex<VValueBool>(2);
				bool activate = va == null || va.value;
				var vwf = walue.ByIndex<VValueWariantFList>(3);
				var wf = vwf != null ? vwf.value : new WariantFList();
				var newq = Game.questManager.CreateQuestByTemplate(qt.id, ref wf);
				if (newq != null) {
					// The new quest is added before ShowQuest and ActivateQuest are called with
					// its ID.
					Game.questManager.AddGeneratedQuest(newq);
					if (show) {
						Game.questManager.ShowQuest(newq.id);
					}
					if (activate) {
						Game.questManager.ActivateQuest(newq.id);
					}
				}
				break;
				#endregion
			}
			case EType.ChangeQDeadline: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
				int phase = walue.ByIndex<VValueInt>(1).value;
				float days = walue.ByIndex<VValueFloat>(2).value;
				var q = Game.questManager.QuestById(qr.questId);
				if (q != null) {
					// A phase index below 0 addresses the whole quest's deadline. An index at or
					// past the phase count is logged and ignored. Example: phase -1 with days 2
					// adds 2 to the quest's daysLeft.
					if (phase >= q.phases.Count) {
						Debug.LogError("Invalid phase index " + phase + " for quest " + q.name);
					}
					else if (phase < 0) {
						q.daysLeft += days;
					}
					else {
						q.phases[phase].daysLeft += days;
					}
				}
				break;
				#endregion
			}
			case EType.SetQDeadline: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
				int phase = walue.ByIndex<VValueInt>(1).value;
				float days = walue.ByIndex<VValueFloat>(2).value;
				var q = Game.questManager.QuestById(qr.questId);
				if (q != null) {
					// Same phase rules as ChangeQDeadline, but the days are assigned instead of
					// added.
					if (phase >= q.phases.Count) {
						Debug.LogError("Invalid phase index " + phase + " for quest " + q.name);
					}
					else if (phase < 0) {
						q.daysLeft = days;
					}
					else {
						q.phases[phase].daysLeft = days;
					}
				}
				break;
				#endregion
			}
			case EType.FailQuestPhase: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
				int phase = walue.ByIndex<VValueInt>(1).value;
				var q = Game.questManager.QuestById(qr.questId);
				if (q != null) {
					// Only the upper bound of the phase index is checked in the phase and step
					// cases.
					if (phase >= q.phases.Count) {
						Debug.LogError("Invalid phase index " + phase + " for quest " + q.name);
					}
					else {
						q.phases[phase].Fail();
					}
				}
				break;
				#endregion
			}
			case EType.CompleteQuestPhase: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
				int phase = walue.ByIndex<VValueInt>(1).value;
				var q = Game.questManager.QuestById(qr.questId);
				if (q != null) {
					if (phase >= q.phases.Count) {
						Debug.LogError("Invalid phase index " + phase + " for quest " + q.name);
					}
					else {
						q.phases[phase].Complete();
					}
				}
				break;
				#endregion
			}
			case EType.CompleteQuestStep: {
				#region
				var qr = walue.ByIndex<VValueQuestRef>(0).value;
				int phase = walue.ByIndex<VValueInt>(1).value;
				int step = walue.ByIndex<VValueInt>(2).value;
				var q = Game.questManager.QuestById(qr.questId);
				if (q != null) {
					if (phase >= q.phases.Count) {
						Debug.LogError("Invalid phase index " + phase + " for quest " + q.name);
					}
					else if (step >= q.phases[phase].steps.Count) {
						Debug.LogError("Invalid step index " + step 
							+ " for phase " + phase + " in quest " + q.name);
					}
					else {
						// Marks the step as reached. A step index at or past the phase's step
						// count is logged and ignored.
						q.phases[phase].steps[step].pointChecked = true;
					}
				}
				break;
				#endregion
			}
			case EType.FinishEvent: {
				#region
				string id = walue.ByIndex<VValueString>(0).value;
				Game.historyEventManager.CompleteEvent(id);
				break;
				#endregion
			}
			case EType.EnableFeature: {
				#region
				FeatureRef f = walue.ByIndex<VValueFeatureRef>(0).value;
				Game.featureManager.SetFeatureValue(f, true);
				break;
				#endregion
			}
			case EType.DisableFeature: {
				#region
				FeatureRef f = walue.ByIndex<VValueFeatureRef>(0).value;
				Game.featureManager.SetFeatureValue(f, false);
				break;
				#endregion
			}
			case EType.SendMail: {
				#region
				MailRef mailRef = walue.ByIndex<VValueMailRef>(0).value;
				Game.mailManager.SpawnMail(mailRef);
				break;
				#endregion
			}
			case EType.Notify: {
				#region
				string msg = walue.ByIndex<VValueString>(0).value;
				// Posts the localized message directly, independent of visible and of the notify
				// flag.
				UIManager.instance.InfoPanel.AddText(msg.Localize(ELCategory.Quest), false);
				break;
				#endregion
			}
			case EType.SetRoadUnlocked: {
				#region
				SpanRef span = walue.ByIndex<VValueSpanRef>(0).value;
				bool unlocked = walue.ByIndex<VValueBool>(1).value;
                // A span with no road data is ignored.
                WayCellData wd = Game.wmNodeManager.WaysData.Get(span.First, span.Second);
                if(wd!=null)
                {
                    if (unlocked)
                        wd.Unlock();
                    else
                        wd.SetLock();
				}
				break;
				#endregion
			}
			case EType.ChangeRoadDialog: {
				#region
				SpanRef span = walue.ByIndex<VValueSpanRef>(0).value;
				TextAssetRef ta = walue.ByIndex<VValueDialogRef>(1).value;
                WayCellData wd = Game.wmNodeManager.WaysData.Get(span.First, span.Second);
                if (wd != null && ta != null)
                {
					wd.conversation.dialogData = new TextAssetRef(ta);
				}
				break;
				#endregion
			}
			case EType.ChangeRoadPerson: {
				#region
				SpanRef span = walue.ByIndex<VValueSpanRef>(0).value;
				PersonRef person = walue.ByIndex<VValuePersonRef>(1).value;
                WayCellData wd = Game.wmNodeManager.WaysData.Get(span.First, span.Second);
                if (wd != null)
                {
					wd.person = new PersonRef(person);
				}
				break;
				#endregion
			}
			case EType.StartTutorial: {
				#region
				TutorialRef tutorial = walue.ByIndex<VValueTutorialRef>(0).value;
				TutorialManager.Instance.RunTutorial(tutorial);
				break;
				#endregion
			}
			case EType.StartShareAuction: {
				#region
				TownRef town = walue.ByIndex<VValueTownRef>(0).value;
				int shares = walue.ByIndex<VValueInt>(1).value;
				float days = walue.ByIndex<VValueFloat>(2).value;
				// The auction receives its own action set from slot 3.
				ActionSet actions = walue.ByIndex<VValueActions>(3).value;
				Game.economyManager.auctionManager.DirectlyCreateShareAuction(shares, days, town.TownName, actions);
				// Logged with color tags, and notify is cleared below, so the info panel does not
				// repeat it.
				Debug.Log("<color=blue>" + Text(quest, true, true) + "</color>");
				notify = false;
				break;
				#endregion
			}
			case EType.StartCompanyAuction: {
				#region
				EStationCompanyType companyType = walue.ByIndex<VValueCompanyType>(0).value;
				TownRef town = walue.ByIndex<VValueTownRef>(1).value;
				int radius = walue.ByIndex<VValueInt>(2).value;
				float days = walue.ByIndex<VValueFloat>(3).value;
				ActionSet actions = walue.ByIndex<VValueActions>(4).value;
				Game.economyManager.auctionManager.DirectlyCreateCompanyAuction(companyType,days,town,radius,actions);
				notify = false;
				break;
				#endregion
			}
			case EType.DelayedActions: {
				#region
				float day = walue.ByIndex<VValueFloat>(0).value;
				var list = walue.ByIndex<VValueActionList>(1).value;
				// Hands the action list to the event manager to run after the given number of
				// days.
				Game.geventManager.CreateEvent(list, day);
				Debug.Log("<color=blue>" + Text(quest, true, true) + "</color>");
				break;
				#endregion
			}
			case EType.None:
			// Program and None do nothing when run.
			case EType.Program: {
				break;
			}
			case EType.ChangeCounter: {
				#region
				var qcr = walue.ByIndex<VValueQuestCounterRef>(0).value;
				int change = walue.ByIndex<VValueInt>(1).value;
				// ChangeCounter adds the stored change to the counter, while SetCounter below
				// assigns its value.
				Game.questManager.ChangeCounter(qcr, change);
				break;
				#endregion
			}
			case EType.SetCounter: {
				#region
				var qcr = walue.ByIndex<VValueQuestCounterRef>(0).value;
				int value = walue.ByIndex<VValueInt>(1).value;
				Game.questManager.SetCounter(qcr, value);
				break;
				#endregion
			}
			case EType.RemoveCompany: {
				#region
				EStationCompanyType companyType = walue.ByIndex<VValueCompanyType>(0).value;
				int count = walue.ByIndex<VValueInt>(1).value;
				// Removed count zero suppresses the notification.
				int removed = Game.economyManager.RemovePlayerCompany(companyType, count);
				if (removed == 0) {
					notify = false;
				}
                break;
				#endregion
			}
			case EType.GameOver: {
				#region
				var gameOverType = walue.ByIndex<VValueGameOverType>(0).value;
				if (UIManager.IsAlive) {
					UIManager.instance.GameOverDialog.Show(gameOverType);
				}
				break;
				#endregion
			}
			case EType.IncreaseStat: {
				#region
				var stat = walue.ByIndex<VValueStat>(0).value;
				int incr = walue.ByIndex<VValueInt>(1).value;
				SALManager.IncrementStat(stat, incr);
				break;
				#endregion
			}
			case EType.UnlockAchievement: {
				#region
				var ach = walue.ByIndex<VValueAchievement>(0).value;
				SALManager.UnlockAchievement(ach);
				break;
				#endregion
			}
			// AttractShareHolder and DeductShareHolder have no case here, so, like any type
			// without one, they log and throw. The throw also skips the UI updates below.
			default: {
				Debug.LogError("Quest action '" + type + "' not implemented");
				throw new NotSupportedException();
			}
		}

		// All UI work waits until the effect is done and is skipped when no UI manager exists.
		if (UIManager.IsAlive) {
			if (notify) {
				// Recomputes the description after the effect, with highlighting.
				string toAdd = Text(quest, true, true);
				if (!string.IsNullOrEmpty(toAdd)) {
					ShowInfo(toAdd);
				}
			}
			// The event panel is refreshed after every action that reaches this point.
			UIManager.instance.UpdateEventPanel(false);
			if (updatePanelTop) {
				UIManager.instance.PanelTop.UpdateInfo();
			}
			if (updatePanelTrainInfo) {
				UIManager.instance.PanelTrainInfo.UpdateInfo();
			}
			// The deferred rebuild requested by the person cases applies only at a station.
			if (Game.IsStation && rebuildCharacterPanel) {
				UIManager.instance.CharacterPanel.Rebuild(false);
			}
		}
	}

	/// <summary>
	/// The sign picks RemoveMoney or ProvideMoney, and only the magnitude is stored, since
	/// RemoveMoney negates it when run. Example: -30 gives RemoveMoney holding 30, charged as -30.
	/// Zero gives ProvideMoney with 0.
	/// </summary>
	public static QuestAction MoneyAction(float amount) {
		float a = amount < 0 ? - amount : amount;
        QuestAction action = new QuestAction {
			type = amount < 0 ? EType.RemoveMoney : EType.ProvideMoney,
            walue = new Wariant()
		};
		// The slot name does not matter for money: Text and Action read index 0 and replace
		// {money} directly.
		action.walue.AddValue<VValueFloat>("attitude", true).value = a;
		action.walue.ApplyValues();
		return action;
	}

	/// <summary>
	/// A single float slot at index 0 holds the total experience, which Action splits across the
	/// team.
	/// </summary>
	public static QuestAction ExperienceAction(float amount) {
		QuestAction action = new QuestAction {
				type = QuestAction.EType.ProvideExperience,
				walue = new Wariant(),
		};
		action.walue.AddValue<VValueFloat>("attitude", true).value = amount;
		action.walue.ApplyValues();
		return action;
	}

	/// <summary>
	/// No noSpread slot is added, so Action lets this attitude change spread.
	/// </summary>
	public static QuestAction AttitudeAction(OrganizationRef orgRef, PersonRef personRef, float amount) {
		QuestAction action = new QuestAction {
				type = QuestAction.EType.ChangeAttitude,
				walue = new Wariant(),
		};
		action.walue.AddValue<VValueOrganizationRef>("organization", true).value = orgRef;
		action.walue.AddValue<VValuePersonRef>("person", true).value = personRef;
		action.walue.AddValue<VValueFloat>("attitude", true).value = amount;
		action.walue.ApplyValues();
		return action;
	}

	/// <summary>
	/// The sign picks RemoveGoods or ProvideGoods, and only the magnitude is stored: -4 gives
	/// RemoveGoods with quantity 4.
	/// </summary>
	public static QuestAction GoodsAction(EEconomyGoodsType gType, int quantity, float boughtPrice = 0) {
		int q = quantity < 0 ? -quantity : quantity;
        QuestAction action = new QuestAction {
			type = quantity < 0 ? EType.RemoveGoods : EType.ProvideGoods,
            walue = new Wariant()
		};
		action.walue.AddValue<VValueGoods>("goods", true).value = gType;
		action.walue.AddValue<VValueInt>("quantity", true).value = q;
		action.walue.ApplyValues();
		return action;
	}

	/// <summary>
	/// The magnitude is stored twice, in the item reference and in slot 1. Text and Action read the
	/// count from slot 1.
	/// </summary>
	public static QuestAction ItemAction(int itemTypeUID, int quantity = 1) {
		int q = quantity < 0 ? -quantity : quantity;
        QuestAction action = new QuestAction {
			type = quantity < 0 ? EType.RemoveQuestItem : EType.ProvideQuestItem,
            walue = new Wariant()
		};
		action.walue.AddValue<VValueItemRef>("item", true).value = new QuestItemRef(itemTypeUID, q);
		action.walue.AddValue<VValueInt>("quantity", true).value = q;
		action.walue.ApplyValues();
		return action;
	}

	/// <summary>
	/// The quantity keeps its sign here, unlike the other factories. from and to become slots 2 and
	/// 3, which Text compares against the hero.
	/// </summary>
	public static QuestAction MoveItemAction(int PUIDFrom, int PUIDTo, int itemTypeUID, int quantity = 1) {
        QuestAction action = new QuestAction {
			type = EType.MoveQuestItem,
            walue = new Wariant()
		};
		action.walue.AddValue<VValueItemRef>("item", true).value = new QuestItemRef(itemTypeUID, quantity);
		action.walue.AddValue<VValueInt>("quantity", true).value = quantity;
		action.walue.AddValue<VValuePersonRef>("from", true).value = new PersonRef(PUIDFrom);
		action.walue.AddValue<VValuePersonRef>("to", true).value = new PersonRef(PUIDTo);
		action.walue.ApplyValues();
		return action;
	}

	public static QuestAction ActivateQuestAction(QuestRef questRef) {
        QuestAction action = new QuestAction {
			type = QuestAction.EType.ActivateQuest,
            walue = new Wariant()
		};
		// Stores a new QuestRef built from the given one rather than the caller's instance.
		action.walue.AddValue<VValueQuestRef>("quest", true).value = new QuestRef(questRef);
		action.walue.ApplyValues();
		return action;
	}

	public static QuestAction CompleteQuestAction(QuestRef questRef) {
        QuestAction action = new QuestAction {
			type = QuestAction.EType.CompleteQuest,
            walue = new Wariant()
		};
		action.walue.AddValue<VValueQuestRef>("quest", true).value = new QuestRef(questRef);
		action.walue.ApplyValues();
		return action;
	}

	public static QuestAction FailQuestAction(QuestRef questRef) {
        QuestAction action = new QuestAction {
			type = QuestAction.EType.FailQuest,
            walue = new Wariant()
		};
		action.walue.AddValue<VValueQuestRef>("quest", true).value = new QuestRef(questRef);
		action.walue.ApplyValues();
		return action;
	}

	public static QuestAction FinishEventAction(string eventId) {
        QuestAction action = new QuestAction {
			type = QuestAction.EType.FinishEvent,
            walue = new Wariant()
		};
		// The event ID goes into slot 0, which FinishEvent reads as a string.
		action.walue.AddValue<VValueString>("event", true).value = eventId;
		action.walue.ApplyValues();
		return action;
	}

	/// <summary>
	/// Lays out the typed, named slots for a type. Slot order must match the indices that Text and
	/// Action read; for example, ChangeTownAttitude is town 0, radius 1, person 2, attitude 3,
	/// noSpread 4. The names also serve as placeholder keys for _addSubst.
	/// </summary>
	public static void FormWariant(Wariant w, EType type) {
		switch (type) {
		case EType.ProvideGoods: // fall
		case EType.RemoveGoods:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Goods, VValue.EType.Int }, 
				new string[] { "goods", "quantity" });
			break;
		case EType.PlaceGoods:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Goods, VValue.EType.Int, VValue.EType.TownRef }, 
				new string[] { "goods", "quantity", "town" });
			break;
		case EType.ProvideQuestItem: // fall
		case EType.RemoveQuestItem:
			w.FormValues(new VValue.EType[] {
				VValue.EType.ItemRef, VValue.EType.Int }, 
				new string[] { "item", "quantity" });
			break;
		case EType.MoveQuestItem:
			w.FormValues(new VValue.EType[] {
				VValue.EType.ItemRef, VValue.EType.Int, 
				VValue.EType.PersonRef, VValue.EType.PersonRef }, 
				new string[] { "item", "quantity", "from", "to" });
			break;
		case EType.ProvideExperience:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Float },
				new string[] { "experience" });
			break;
		// The money layout has only index 0, so ProvideMoney's per-day drift at index 1 is absent
		// unless it is added separately. KidnapValuedPassenger reuses this slot as its minimum
		// hire price.
		case EType.ProvideMoney: // fall
		case EType.RemoveMoney:
		case EType.KidnapValuedPassenger:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Float },
				new string[] { "money" });
			break;
		case EType.EntrainPerson: // fall
		case EType.UntrainPerson:
		case EType.TakePersonControl:
		case EType.ReleasePersonControl:
		case EType.RemovePerson:
		case EType.DestroyPerson:
		case EType.HirePerson:
		case EType.FirePerson:
		case EType.KillPerson:
			w.FormValues(new VValue.EType[] {
				VValue.EType.PersonRef },
				new string[] { "person" });
			break;
		case EType.ChangeAttitude:
			w.FormValues(new VValue.EType[] {
				VValue.EType.OrganizationRef, VValue.EType.PersonRef, VValue.EType.Float, VValue.EType.Bool }, 
				new string[] { "organization", "person", "attitude", "noSpread" });
			break;
		case EType.ChangeTownAttitude:
			w.FormValues(new VValue.EType[] {
			VValue.EType.TownRef, VValue.EType.Int, VValue.EType.PersonRef, VValue.EType.Float, VValue.EType.Bool }, 
				new string[] { "town", "radius", "person", "attitude", "noSpread" });
			break;
		case EType.ActivateQuest: // fall
		case EType.FailQuest:
		case EType.CompleteQuest:
		case EType.ShowQuest:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestRef },
				new string[] { "quest" });
			break;
		case EType.SpawnQuest:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestTemplateRef, VValue.EType.Bool
				, VValue.EType.Bool, VValue.EType.WariantFList }, 
				new string[] { "questTemplate", "show", "activate", "args"});
			break;
		case EType.ActivateWMNPC:
			w.FormValues(new VValue.EType[] {
				VValue.EType.NpcRef, VValue.EType.NpcAreaRef
				, VValue.EType.PersonRef, VValue.EType.Float }, 
				new string[] { "npc", "area", "person", "duration"});
			break;
		case EType.DeactivateWMNPC:
			w.FormValues(new VValue.EType[] {
				VValue.EType.NpcRef, VValue.EType.NpcAreaRef }, 
				new string[] { "npc", "area"});
			break;
		case EType.PlacePersonInTown:
			w.FormValues(new VValue.EType[] {
				VValue.EType.PersonTownPlace, VValue.EType.TownRef }, 
				new string[] { "place", "town" });
			break;
		// The town at index 3 matters only when the location is not OnTrain. The modifier at index
		// 4 is treated as optional by Action.
		case EType.ProvideCarriage:
			w.FormValues(new VValue.EType[] {
				VValue.EType.ItemRef, VValue.EType.Int, VValue.EType.CarriageLocation,
				VValue.EType.TownRef, VValue.EType.CarriageModifier }, 
				new string[] { "carriage", "quantity", "location", "town", "modifier" });
			break;
		case EType.RemoveCarriage:
			w.FormValues(new VValue.EType[] {
				VValue.EType.ItemRef, VValue.EType.Int, 
				VValue.EType.CarriageLocation, VValue.EType.TownRef }, 
				new string[] { "carriage", "quantity", "location", "town" });
			break;
		case EType.EnableFeature: // fall
		case EType.DisableFeature:
			w.FormValues(new VValue.EType[] {
				VValue.EType.FeatureRef },
				new string[] { "feature" });
			break;
		case EType.PutPersonToBuilding:
			w.FormValues(new VValue.EType[] {
				VValue.EType.PersonRef, VValue.EType.TownRef, VValue.EType.Building },
				new string[] { "person", "town", "building" });
			break;
		case EType.SendMail:
			w.FormValues(new VValue.EType[] {
				VValue.EType.MailRef },
				new string[] { "mail" });
			break;
		case EType.ChangePersonDialog:
			w.FormValues(new VValue.EType[] {
				VValue.EType.PersonRef, VValue.EType.DialogRef, VValue.EType.WariantFList },
				new string[] { "person", "dialog", "params" });
			break;
		case EType.SetPersonGroupFlags:
			w.FormValues(new VValue.EType[] {
				VValue.EType.PersonRef, VValue.EType.PersonGroup },
				new string[] { "person", "groupFlags" });				
			break;
		case EType.SetRoadUnlocked:
			w.FormValues(new VValue.EType[] {
				VValue.EType.SpanRef, VValue.EType.Bool },
				new string[] { "span", "unlocked" });
			break;
		case EType.ChangeRoadDialog:
			w.FormValues(new VValue.EType[] {
				VValue.EType.SpanRef, VValue.EType.DialogRef },
				new string[] { "span", "dialog" });
			break;
		case EType.ChangeRoadPerson:
			w.FormValues(new VValue.EType[] {
				VValue.EType.SpanRef, VValue.EType.PersonRef },
				new string[] { "span", "person" });
			break;
		// None gets no slots.
		case EType.None: {
				break;
			}
		case EType.FinishEvent:
			w.FormValues(new VValue.EType[] {
				VValue.EType.String },
				new string[] { "event" });
			break;
		case EType.StartTutorial:
			w.FormValues(new VValue.EType[] {
				VValue.EType.TutorialRef },
				new string[] { "tutorial" });
			break;
		case EType.StartShareAuction:
			w.FormValues(new VValue.EType[] {
				VValue.EType.TownRef, VValue.EType.Int, VValue.EType.Float, VValue.EType.Actions }, 
				new string[] { "town", "shares", "days", "actions" });
			break;
		case EType.StartCompanyAuction:
			w.FormValues(new VValue.EType[] {
				VValue.EType.CompanyType, VValue.EType.TownRef,
				VValue.EType.Int, VValue.EType.Float, VValue.EType.Actions },
				new string[] { "company", "town", "radius", "days", "actions"});
			break;
		case EType.DelayedActions:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Float, VValue.EType.ActionList}, 
				new string[] { "days", "actions"});
			break;
		case EType.ChangeQDeadline:
		case EType.SetQDeadline:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestRef, VValue.EType.Int, VValue.EType.Float }, 
				new string[] { "quest", "phaseIndex", "days" });
			break;
		case EType.FailQuestPhase:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestRef, VValue.EType.Int }, 
				new string[] { "quest", "phaseIndex" });
			break;
		case EType.CompleteQuestPhase:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestRef, VValue.EType.Int }, 
				new string[] { "quest", "phaseIndex" });
			break;
		case EType.CompleteQuestStep:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestRef, VValue.EType.Int, VValue.EType.Int }, 
				new string[] { "quest", "phaseIndex", "stepIndex" });
			break;
		case EType.ChangeCounter:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestCounterRef, VValue.EType.Int }, 
				new string[] { "counter", "change" });
			break;
		case EType.SetCounter:
			w.FormValues(new VValue.EType[] {
				VValue.EType.QuestCounterRef, VValue.EType.Int }, 
				new string[] { "counter", "value" });
			break;
		// Program holds a single list slot and does nothing when run.
		case EType.Program:
			w.FormValues(new VValue.EType[] {
				VValue.EType.WariantFList }, 
				new string[] { "program" });
			break;
		case EType.RemoveCompany:
			w.FormValues(new VValue.EType[] {
				VValue.EType.CompanyType, VValue.EType.Int }, 
				new string[] { "company", "count" });
			break;
		case EType.GameOver:
			w.FormValues(new VValue.EType[] {
				VValue.EType.GameOverType }, 
				new string[] { "gameOver" });
			break;
		case EType.IncreaseStat:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Stat, VValue.EType.Int }, 
				new string[] { "stat", "increment" });
			// The increment defaults to 1 after forming.
			w.ByIndex<VValueInt>(1).value = 1;
			break;
		case EType.UnlockAchievement:
			w.FormValues(new VValue.EType[] {
				VValue.EType.Achievement }, 
				new string[] { "achievement"});
			break;
		case EType.Notify:
			w.FormValues(new VValue.EType[] {
				VValue.EType.String }, 
				new string[] { "notification"});
			break;
		// Types with no layout, including AttractShareHolder and DeductShareHolder, throw with the
		// type in the message.
		default: {
				throw new NotSupportedException("type " + type);
			}
		}
	}
}
