/*
 * Shows a row of cards, one per person, cloned from a template with name, color, icon, tooltip and
 * an optional prisoner grate. Each card is kept in a map, so reopening or closing the dialog
 * destroys the previous cards first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class NUDisplayPersonDialog : NUDialog<NUDisplayPersonDialog>
{
	public GameObject teammateTemplate;

	public HorizontalLayoutGroup crewItems;

	public Text title;

	/// <summary>
	/// Keys are the created cards; only the keys are read, by _reset.
	/// </summary>
	private readonly Dictionary<GameObject, Person> _map = new Dictionary<GameObject, Person>();

	public void Show(ICollection<Person> persons, string localizedCaptionText = null, string localizedTitleText = null, bool isPrisoners = false)
	{
		this.SetDialogLocalizedCaption(localizedCaptionText);
		// An empty title leaves the title object in whatever active state it already had.
		if (!string.IsNullOrEmpty(localizedTitleText))
		{
			this.title.text = localizedTitleText;
			this.title.gameObject.SetActive(true);
		}
		this._reset();
		foreach (Person current in persons)
		{
			this._addTeammate(current, isPrisoners);
		}
		base.Show(true);
	}

	public override void OnCloseAction()
	{
		base.OnCloseAction();
		this._reset();
	}

	private void _reset()
	{
		foreach (GameObject current in this._map.Keys)
		{
			UnityEngine.Object.Destroy(current);
		}
		this._map.Clear();
	}

	private void _addTeammate(Person person, bool isPrisoner)
	{
		GameObject card = UnityEngine.Object.Instantiate<GameObject>(this.teammateTemplate);
		card.SetActive(true);
		card.transform.SetParent(this.crewItems.transform);
		card.transform.localScale = Vector3.one;
		Text nameText = card.transform.FindChild("Name").gameObject.GetComponent<Text>();
		string[] words = person.name.Split(new char[]
		{
			' '
		});
		// Only the first space-separated word is shown, e.g. "A_B C" gives "A_B", which is
		// localized and then becomes "A B". A name starting with a space falls back to the whole
		// name.
		string shownName = ((!string.IsNullOrEmpty(words[0])) ? words[0] : person.name).Localize(ELCategory.Name);
		shownName = shownName.Replace('_', ' ');
		nameText.text = shownName;
		nameText.color = person.Color;
		Image icon = card.transform.FindChild("Icon").gameObject.GetComponent<Image>();
		icon.sprite = person.Icon;
		Transform grates = card.transform.FindChild("Icon/imgGrates");
		grates.gameObject.SetActive(isPrisoner);
		NUToolTip toolTip = card.GetComponent<NUToolTip>();
		toolTip.isLocalized = true;
		toolTip.text = person.LocalizedToolTipText;
		this._map.Add(card, person);
	}
}
