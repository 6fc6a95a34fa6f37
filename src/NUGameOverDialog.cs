/*
 * Ends a game according to how it finished. A victory records the victory score-board entry, marks
 * the campaign won, unlocks the achievement, saves the win and frees the current and menu/crash
 * save slots. It then fades out to the game-over newspaper without showing this dialog. Other
 * endings delete the menu save, and also the autosave on death or giving up under the no-saves
 * rule. They then fill in the caption, story text, picture and music and show the dialog, whose
 * button ends the game.
 */
using System;
using UnityEngine;
using Text = UnityEngine.UI.Text;
using Image = UnityEngine.UI.Image;


public class NUGameOverDialog : NUDialog<NUGameOverDialog>
{
    /// <summary>
    /// Values double as indices into sprites, so the array must follow this order: GiveUp 0,
    /// WalterKilled 1, Victory 2, Defeat 3.
    /// </summary>
    public enum EType
    {
        GiveUp,
        WalterKilled,
        Victory,
        Defeat
    }

    public Image picture;
    public Text infoText;
    public Text datesText;
    public Text buttonText;
    public Sprite[] sprites;
    public SoundDesc music;

    private EType _type;

    public void Show(EType type)
    {
        _type = type;
		CloseButtonShown = false;

		if( _type == EType.Victory )
		{
            SpecialModifiersContext lSpecMods = SpecialModifiers.Context;
            // Only the first score board marked OnVictory is copied; the copy is stamped with the
            // number of game days elapsed and added to the player's records.
            for( int i = 0 ; i < lSpecMods.scoreBoards.Length ; i++ )
            {
                ScoreBoard lBoard = lSpecMods.scoreBoards[ i ];
                if( lBoard.markType == ScoreBoard.EMarkType.OnVictory )
                {
                    ScoreBoard lDay = new ScoreBoard( lBoard );
	                lDay.dayMark = Game.timeLine.GameDays;
                    Game.player.AddScoreRecord( lDay );
                    break;
                }
            }

            Game.Instance.GameProgress = EGameProgress.CampaignWon;
            SALManager.UnlockAchievement(EAchievement.QUESTS_WIN_THE_GAME);

			// The newspaper screen's Show is passed as the callback of the 0.1 fade-out.
			NUDimmer.FadeOut(0.1F, UIManager.instance.NewspaperGameOver.Show);

			Game.SaveVictory();
			SaveGameProvider.FreeSlot(SaveGameProvider.FindSlot(ESaveType.Current));
			SaveGameProvider.FreeSlot(SaveGameProvider.FindSlot(ESaveType.MenuAndCrash));
        } 
		else 
		{
			buttonText.text = "Game Over".Localize(ELCategory.GameLogic);
			SaveGameProvider.DeleteMenuSaveSlot();
			if (_type == EType.WalterKilled || _type == EType.GiveUp) 
			{
				// deleting autosave on death or giving up when saves are disabled
				if ((Game.player.DifficultyFlags & EHardcoreOptions.NoSaves) != 0) 
				{
					SaveGameProvider.DeleteAutoSaveSlot();
				}
			}
			switch (_type)
			{
				case EType.GiveUp:
					SetDialogLocalizedCaption("Give Up".Localize(ELCategory.GameLogic));
					infoText.text = ("Instead of convincing the other shareholdings, Walter returned " +
					                 " to Europe. There he lived a long and comfortable life, but the same " +
					                 "can not be said for the thousands of Native Americans killed in order " +
					                 "to develop the unnecessarily long railroad route...").Localize(ELCategory.GameLogic);
					Game.soundManager.Play(ESoundUI.GameOver);
					break;

				case EType.WalterKilled:
					SetDialogLocalizedCaption("Killed".Localize(ELCategory.GameLogic));
					infoText.text =
						("Walter has been killed in action. The only man who could have changed the railroad route " +
						 "is now dead, and soon thousands of Native Americans will join him. Your siblings attend " +
						 "your funeral with great sorrow, wishing that you had never returned from Europe.").Localize(ELCategory.GameLogic);
					// The dates line runs from 1835 to the current in-game year, so a death in
					// 1869 reads "1835 - 1869".
					datesText.text = "1835 - {year}";
					datesText.text = datesText.text.Replace("{year}", Game.timeLine.Date.Year.ToString(""));
					Game.soundManager.Play(ESoundUI.GameOver);
					break;

				case EType.Victory:
					SetDialogLocalizedCaption("Walter Wins!".Localize(ELCategory.GameLogic));
					infoText.text =
						("Congratulations!\n" +
						 "Walter was able to gather enough shareholders to change the " +
						 "route, which means thousands of Native Americans will not be " +
						 "killed. In fact, building the shorter route has allowed Walter's " +
						 "company to reach immense financial success even faster. " +
						 "His siblings are very proud of him, but not as proud as his " +
						 "father would been...").Localize(ELCategory.GameLogic);
					Game.soundManager.Play(ESoundUI.GameWin);
					break;

				case EType.Defeat:
					SetDialogLocalizedCaption("Fail to get 51%".Localize(ELCategory.GameLogic));
					infoText.text =
						("Walter was unable to gather enough shareholders and gain the " +
						 "majority vote on time. The new railroad will cost the lives of " +
						 "thousands of Native Americans. It is painful knowing that he not " +
						 "only failed them but his father as well...").Localize(ELCategory.GameLogic);
					Game.soundManager.Play(ESoundUI.GameOver);
					break;
			}

			// The dates line is visible only for the killed ending.
			datesText.gameObject.SetActive(type == EType.WalterKilled);
			picture.sprite = sprites[(int)type];

			Show();
			Game.soundManager.PlaySoundTrack(music);
			SoundManager.SoundOn = false; // an extra trick to switch off the clouds sound atmosphere
		}

	}

    public void OnButtonClicked()
    {
        Show(false);

		// After a victory the dialog is only hidden. Other endings also end the game and reapply
		// Options.
		if (_type == EType.Victory)
		{
			return;
		}

		Game.Over();
		Options.Apply();
    }
}
