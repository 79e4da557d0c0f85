/*
 * Runs an editor-style UI for writing abilities and per-character loadouts, and stores both as
 * JSON in one file. Abilities are made or changed through one shared form: CreateNewAbility and
 * LoadExistingAbility fill it, and SaveAbility or SaveExistingAbility check it and write into
 * abilitiesList. A loadout is picked by character in a dropdown. LoadCharacterLoadout copies it
 * into the slot dropdowns and fields, and SetCharacterLoadout copies them back and can describe
 * one slot. SaveSerial and LoadSerial move both lists to and from disk, and the Populate methods
 * rebuild dropdown options from the lists after an add or a load. The ability dropdowns have a
 * leading header or "Unassigned" option, so their indices are the list index plus one.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace velnozo
{
    public class Tabletop_ability_wizard : MonoBehaviour
    {
        /// <summary>
        /// The fields under this header are one form, shared by making and changing an ability. The
        /// two save buttons are switched so that only the one for the current mode is visible.
        /// </summary>
        [Header("UI - Ability Wizard")]
        public Button newAbilityButton;
        /// <summary>
        /// Option 0 is a header line added by PopulateExistingAbilities, so option n edits
        /// abilitiesList[n - 1].
        /// </summary>
        public Dropdown existingAbilityDropdown;
        public GameObject createParent;
        /// <summary>
        /// The option order of this dropdown and of characterTypeDropdown must match the
        /// AbilityBaseType and AbilityTargetType enums. Their indices are cast straight to those
        /// enums when saving, and cast back when loading.
        /// </summary>
        public Dropdown baseTypeDropdown;
        /// <summary>
        /// Range, duration and AOE are stored as the raw selected index, not as a parsed value; for
        /// example, picking the third range option stores 2.
        /// </summary>
        public Dropdown rangeDropdown;
        public Dropdown characterTypeDropdown;
        public Dropdown durationDropdown;
        public Dropdown aoeDropdown;
        public InputField abilityDescField;
        public InputField abilityActivateField;
        public InputField abilityFlyoffField;
        public InputField abilityNameField;
        /// <summary>
        /// Parsed on save, A as an int and B and C as floats; text that doesn't parse is saved as
        /// 0.
        /// </summary>
        public InputField valAField;
        public InputField valBField;
        public InputField valCField;
        public Button saveAbility;
        public Button saveAbilityExisting;
        /// <summary>
        /// Status line for ability actions and file saves: red when a save is rejected, black on
        /// success.
        /// </summary>
        public Text confirmSaveText;

        [Header("UI - Character Loadouts")]
        public Text loadoutSaveText;
        /// <summary>
        /// Option i is labelled from characterLoadouts[i], but the selection is matched by the
        /// value of characterSelection. Label and match only agree when each loadout sits at the
        /// index equal to its characterSelection value.
        /// </summary>
        public Dropdown characterSelectionDropdown;
        /// <summary>
        /// Option 0 is "Unassigned" and option n is abilitiesList[n - 1]; a stored loadout slot
        /// holds this option index, not the list index.
        /// </summary>
        public Dropdown abilityADropdown;
        public Dropdown abilityBDropdown;
        public Dropdown abilityCDropdown;
        public Dropdown abilityDDropdown;
        public InputField hpField;
        public InputField movementField;
        public Text loadoutDescText;
        /// <summary>
        /// True only while LoadCharacterLoadout is filling the loadout UI; SetCharacterLoadout does
        /// nothing while it is set.
        /// </summary>
        private bool switchingCharacter;
        
        /// <summary>
        /// When set, Start reads the saved file before the UI is used.
        /// </summary>
        [Header("General")]
        public bool loadOnStart;
        
        //lists

        public List<CharacterLoadout> characterLoadouts = new List<CharacterLoadout>();
        /// <summary>
        /// Loadout slots and the ability dropdowns refer to entries by position plus one. This
        /// class only appends or edits entries in place and never reorders or removes them, apart
        /// from LoadSerial replacing the whole list.
        /// </summary>
        public List<AbilityData> abilitiesList = new List<AbilityData>();

        private void Start() 
        {
            // The form starts hidden; only CreateNewAbility or a successful LoadExistingAbility
            // shows it.
            createParent.SetActive(false);
            if (loadOnStart == true)
            {
                // LoadSerial does nothing if the file is missing, which leaves the lists as set in
                // the inspector.
                LoadSerial();
            }
        }

        /// <summary>
        /// Clears the form to defaults and switches it to new-ability mode: the add button shows
        /// and the save-into-existing button hides, so the next save goes through SaveAbility.
        /// </summary>
        public void CreateNewAbility()
        {
            //reset fields
            baseTypeDropdown.value = 0;
            rangeDropdown.value = 0;
            characterTypeDropdown.value = 0;
            durationDropdown.value = 0;
            aoeDropdown.value = 0;
            abilityDescField.text = "";
            abilityActivateField.text = "";
            abilityFlyoffField.text = "";
            abilityNameField.text = "";
            valAField.text = "";
            valBField.text = "";
            valCField.text = "";
            //UI stuff
            confirmSaveText.gameObject.SetActive(false);
            createParent.SetActive(true);
            saveAbility.gameObject.SetActive(true);
            saveAbilityExisting.gameObject.SetActive(false);
        }

        /// <summary>
        /// Checks the form, then appends a new AbilityData and refreshes the dropdowns. The checks
        /// run in a fixed order: description, activate text, fly-off text (for Effectors only),
        /// name, then a unique name. The first failure shows a red message and returns, so nothing
        /// is added on any failure.
        /// </summary>
        public void SaveAbility()
        {
            //do some field checks first
            if (string.IsNullOrEmpty(abilityDescField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter a Description";
                return;
            }
            if (string.IsNullOrEmpty(abilityActivateField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter activate text";
                return;
            }
            // Fly-off text is required only when the Effector base type is chosen.
            if (baseTypeDropdown.value == (int)AbilityBaseType.Effector && string.IsNullOrEmpty(abilityFlyoffField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter fly-off text";
                return;
            }
            if (string.IsNullOrEmpty(abilityNameField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter an ability name";
                return;
            }
            //check if in use
            if (abilitiesList.Count > 0)
            {
                // Names are compared by exact, case-sensitive equality, so "Fireball" and
                // "fireball" count as different names.
                for (int i = 0; i < abilitiesList.Count; i++)
                {
                    if (abilitiesList[i].abilityName == abilityNameField.text)
                    {
                        confirmSaveText.gameObject.SetActive(true);
                        confirmSaveText.color = Color.red;
                        confirmSaveText.text = "ERROR: Ability Name already in use, Please enter a different ability name";
                        return;
                    }
                }
            }
            
            //create the ability
            var ability = new AbilityData();
            // Dropdown indices are stored directly. The two enum casts rely on option order
            // matching enum order; for example, base-type option 2 becomes the enum member whose
            // value is 2.
            ability.abilityDuration = durationDropdown.value;
            ability.abilityName = abilityNameField.text;
            ability.abilityType = (AbilityBaseType)baseTypeDropdown.value;
            ability.activateText = abilityActivateField.text;
            ability.description = abilityDescField.text;
            ability.flyoffText = abilityFlyoffField.text;
            ability.range = rangeDropdown.value;
            ability.abilityAoe = aoeDropdown.value;
            ability.targetType = (AbilityTargetType)characterTypeDropdown.value;

            //val fields
            int valA;
            // TryParse sets its out value to 0 when parsing fails, so empty or non-numeric text
            // saves as 0 rather than raising an error. Float parsing follows the current culture,
            // so the decimal separator that is accepted depends on it.
            var valB = 0f;
            var valC = 0f;
            int.TryParse(valAField.text, out valA);
            float.TryParse(valBField.text, out valB);
            float.TryParse(valCField.text, out valC);
            ability.affectValA = valA;
            ability.affectValB = valB;
            ability.affectValC = valC;

            //add to list
            abilitiesList.Add(ability);
            
            //UI
            createParent.SetActive(false);
            // The form closes only on success; after a failed check it stays open with its
            // contents so they can be corrected.
            confirmSaveText.gameObject.SetActive(true);
            confirmSaveText.color = Color.black;
            confirmSaveText.text = "Ability added to list";

            //save in blank ability dropdown
            PopulateLoadoutChoices();
            // This call and the PopulateLoadoutChoices call above run after the add. The new
            // ability then appears at option Count in the existing-ability dropdown and in all
            // four loadout slot dropdowns, after each one's leading option.
            PopulateExistingAbilities();
        }

        /// <summary>
        /// Copies abilitiesList[selected - 1] into the form and switches it to edit mode, where
        /// SaveExistingAbility writes back to the same entry. When the header option is selected or
        /// the list is empty, nothing happens and the form and buttons keep their state.
        /// </summary>
        public void LoadExistingAbility()
        {
            if (abilitiesList.Count > 0 && existingAbilityDropdown.value > 0)
            {
                //load existing ability into UI fields
                durationDropdown.value = abilitiesList[existingAbilityDropdown.value - 1].abilityDuration;
                abilityNameField.text = abilitiesList[existingAbilityDropdown.value - 1].abilityName;
                // Enum values are cast back to indices, the reverse of the cast in the save
                // methods.
                baseTypeDropdown.value = (int)abilitiesList[existingAbilityDropdown.value - 1].abilityType;
                abilityActivateField.text = abilitiesList[existingAbilityDropdown.value - 1].activateText;
                abilityDescField.text = abilitiesList[existingAbilityDropdown.value - 1].description;
                abilityFlyoffField.text = abilitiesList[existingAbilityDropdown.value - 1].flyoffText;
                rangeDropdown.value = abilitiesList[existingAbilityDropdown.value - 1].range;
                aoeDropdown.value = abilitiesList[existingAbilityDropdown.value - 1].abilityAoe;
                characterTypeDropdown.value = (int)abilitiesList[existingAbilityDropdown.value - 1].targetType;
                // Numbers are shown with ToString and read back with TryParse when saved.
                valAField.text = abilitiesList[existingAbilityDropdown.value - 1].affectValA.ToString();
                valBField.text = abilitiesList[existingAbilityDropdown.value - 1].affectValB.ToString();
                valCField.text = abilitiesList[existingAbilityDropdown.value - 1].affectValC.ToString();
                
                createParent.SetActive(true);
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.black;
                confirmSaveText.text = "Ability Loaded";

                //buttons
                saveAbility.gameObject.SetActive(false);
                // Swapping the buttons makes the next save edit this entry rather than add a new
                // one.
                saveAbilityExisting.gameObject.SetActive(true);
            }
        }
        
        /// <summary>
        /// Runs the same checks as SaveAbility, after first checking that an ability is selected,
        /// then overwrites the fields of the selected entry in place.
        /// </summary>
        public void SaveExistingAbility()
        {
            // Option 0 is the header, so no ability is selected to save into.
            if (existingAbilityDropdown.value < 1)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please select an existing ability";
                return;
            }
            //do some field checks first
            if (string.IsNullOrEmpty(abilityDescField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter a Description";
                return;
            }
            if (string.IsNullOrEmpty(abilityActivateField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter activate text";
                return;
            }
            if (baseTypeDropdown.value == (int)AbilityBaseType.Effector && string.IsNullOrEmpty(abilityFlyoffField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter fly-off text";
                return;
            }
            if (string.IsNullOrEmpty(abilityNameField.text) == true)
            {
                confirmSaveText.gameObject.SetActive(true);
                confirmSaveText.color = Color.red;
                confirmSaveText.text = "ERROR: Please enter an ability name";
                return;
            }
            //check if in use
            if (abilitiesList.Count > 0)
            {
                for (int i = 0; i < abilitiesList.Count; i++)
                {
                    // The entry being edited is skipped, so saving without renaming passes. For
                    // example, editing option 3 skips index 2 and only clashes with other
                    // abilities' names.
                    if (i != existingAbilityDropdown.value - 1 && abilitiesList[i].abilityName == abilityNameField.text)
                    {
                        confirmSaveText.gameObject.SetActive(true);
                        confirmSaveText.color = Color.red;
                        confirmSaveText.text = "ERROR: Ability Name already in use, Please enter a different ability name";
                        return;
                    }
                }
            }
            
            //save UI fields into existing ability
                
            abilitiesList[existingAbilityDropdown.value - 1].abilityDuration = durationDropdown.value;
            // Fields are written one by one into the selected object. Its position in the list
            // doesn't change, so loadout slots that point at it now describe the changed ability.
            abilitiesList[existingAbilityDropdown.value - 1].abilityName = abilityNameField.text;
            abilitiesList[existingAbilityDropdown.value - 1].abilityType = (AbilityBaseType)baseTypeDropdown.value;
            abilitiesList[existingAbilityDropdown.value - 1].activateText = abilityActivateField.text;
            abilitiesList[existingAbilityDropdown.value - 1].description = abilityDescField.text;
            abilitiesList[existingAbilityDropdown.value - 1].flyoffText = abilityFlyoffField.text;
            abilitiesList[existingAbilityDropdown.value - 1].range = rangeDropdown.value;
            abilitiesList[existingAbilityDropdown.value - 1].abilityAoe = aoeDropdown.value;
            abilitiesList[existingAbilityDropdown.value - 1].targetType = (AbilityTargetType)characterTypeDropdown.value;
            
            //val fields
            int valA;
            var valB = 0f;
            var valC = 0f;
            // As in SaveAbility, text that can't be parsed becomes 0.
            int.TryParse(valAField.text, out valA);
            float.TryParse(valBField.text, out valB);
            float.TryParse(valCField.text, out valC);
            abilitiesList[existingAbilityDropdown.value - 1].affectValA = valA;
            abilitiesList[existingAbilityDropdown.value - 1].affectValB = valB;
            abilitiesList[existingAbilityDropdown.value - 1].affectValC = valC;
            
            // The form stays open and in edit mode after saving, so further changes can be saved
            // again to the same entry.
            confirmSaveText.gameObject.SetActive(true);
            confirmSaveText.color = Color.black;
            confirmSaveText.text = "Ability Saved";

        }

        /// <summary>
        /// Writes both lists as one JSON object and replaces any earlier file contents. It only
        /// serializes the current state; the lists and dropdowns are not changed.
        /// </summary>
        public void SaveSerial()
        {
            //new charfile
            FileStream file;
            var newFileName = "tabletop_abilities_characters";
            // In the editor, Application.dataPath is the Assets folder, so the file goes under
            // Assets/Resources/Tabletop_Abilities. That folder must already exist, because
            // File.Create does not create directories. Opening an existing file with Truncate
            // drops its old bytes, so a shorter JSON leaves no trailing text from the previous
            // save.
            var path = string.Format("{0}/Resources/{1}/{2}.dat", Application.dataPath, "Tabletop_Abilities", newFileName);
           
            //create or open char file
            if (File.Exists(path))
                file = File.Open(path, FileMode.Truncate);
            else
                file = File.Create(path);

            // Both lists are wrapped in one AbilityCharacterData because JsonUtility serializes
            // objects, not bare lists.
            var data = new AbilityCharacterData();
            data.abilitiesList = abilitiesList;
            data.characterLoadouts = characterLoadouts;
            //write file to charfile
            var writer = new StreamWriter(file);
            writer.Write(JsonUtility.ToJson(data));
            // Closing the writer also closes the underlying FileStream and flushes the JSON to
            // disk.
            writer.Close();

            // The same message goes to both status lines so it can be seen from either panel.
            confirmSaveText.gameObject.SetActive(true);
            confirmSaveText.color = Color.black;
            confirmSaveText.text = "Abilities saved to file";

            loadoutSaveText.gameObject.SetActive(true);
            loadoutSaveText.color = Color.black;
            loadoutSaveText.text = "Abilities saved to file";
        }

        /// <summary>
        /// Reads the saved JSON back and replaces both lists, then rebuilds the dropdowns and shows
        /// the loadout for the currently selected character. A missing file leaves everything
        /// unchanged.
        /// </summary>
        void LoadSerial()
        {
            var fileName = "tabletop_abilities_characters";
            var path = string.Format("{0}/Resources/{1}/{2}.dat", Application.dataPath, "Tabletop_Abilities", fileName);

            if (File.Exists(path))
            {
                var data = new AbilityCharacterData();
            
                //file for loading
                FileStream file = File.Open(path, FileMode.Open);
                var reader = new StreamReader(file);

                data = JsonUtility.FromJson<AbilityCharacterData>(reader.ReadToEnd());
                reader.Close();
            
                // The lists are replaced, not merged, so entries set in the inspector or added
                // earlier in the session are discarded.
                abilitiesList = data.abilitiesList;
                characterLoadouts = data.characterLoadouts;
            
                //save in blank ability dropdown
                PopulateLoadoutChoices();
                // Order matters here. The options must be rebuilt before LoadCharacterLoadout
                // assigns slot values, because Unity's Dropdown clamps an assigned value to its
                // current option range.
                LoadCharacterLoadout();
                PopulateExistingAbilities();
            }

        }
        
        /// <summary>
        /// Rebuilds the character dropdown and the four slot dropdowns from the lists; an empty
        /// list leaves the matching dropdowns' options as they were.
        /// </summary>
        void PopulateLoadoutChoices()
        {
            if (characterLoadouts.Count > 0)
            {
                var dropdownVals = new List<Dropdown.OptionData>();
                for (int i = 0; i < characterLoadouts.Count; i++)
                {
                    var newOption = new Dropdown.OptionData();
                    // Labels come from the enum name of each loadout's character, in list order.
                    newOption.text = characterLoadouts[i].characterSelection.ToString();
                    dropdownVals.Add(newOption);
                }

                characterSelectionDropdown.options = dropdownVals;
            }

            if (abilitiesList.Count > 0)
            {
                var dropdownVals = new List<Dropdown.OptionData>();

                // The leading "Unassigned" option at index 0 means a slot value of 0 holds no
                // ability and a value of n means abilitiesList[n - 1].
                var firstOption = new Dropdown.OptionData();
                firstOption.text = "Unassigned";
                dropdownVals.Add(firstOption);
                
                for (int i = 0; i < abilitiesList.Count; i++)
                {
                    var newOption = new Dropdown.OptionData();
                    newOption.text = abilitiesList[i].abilityName;
                    dropdownVals.Add(newOption);
                }

                // All four slots get the same option list, so an index means the same ability in
                // each of them.
                abilityADropdown.options = dropdownVals;
                abilityBDropdown.options = dropdownVals;
                abilityCDropdown.options = dropdownVals;
                abilityDDropdown.options = dropdownVals;
            }
        }

        /// <summary>
        /// Rebuilds the existing-ability dropdown with a header at index 0; with no abilities, the
        /// old options stay.
        /// </summary>
        void PopulateExistingAbilities()
        {
            if (abilitiesList.Count > 0)
            {
                var dropdownVals = new List<Dropdown.OptionData>();
                
                var firstOption = new Dropdown.OptionData();
                firstOption.text = "Select Existing Ability";
                dropdownVals.Add(firstOption);
                for (int i = 0; i < abilitiesList.Count; i++)
                {
                    var newOption = new Dropdown.OptionData();
                    newOption.text = abilitiesList[i].abilityName;
                    dropdownVals.Add(newOption);
                }

                existingAbilityDropdown.options = dropdownVals;
            }
        }

        /// <summary>
        /// Copies the loadout whose characterSelection equals the selected character index into the
        /// slot dropdowns and the movement and HP fields. When either list is empty or no loadout
        /// matches, nothing is loaded and the UI keeps showing its previous values.
        /// </summary>
        public void LoadCharacterLoadout()
        {
            // Set before any dropdown value changes, so a SetCharacterLoadout call made while this
            // runs returns without writing the half-filled UI back; it is cleared at the end.
            switchingCharacter = true;
            if (abilitiesList.Count > 0 && characterLoadouts.Count > 0)
            {
                for (int i = 0; i < characterLoadouts.Count; i++)
                {
                    // Matching is by enum value, not by list position; for example, option 2 loads
                    // the loadout whose characterSelection has value 2, wherever it sits. If
                    // several loadouts match, the last one wins.
                    if (characterSelectionDropdown.value == (int)characterLoadouts[i].characterSelection)
                    {
                        // Each loadout must hold at least four ability entries; the values are
                        // slot option indices, where 0 means Unassigned.
                        abilityADropdown.value = characterLoadouts[i].abilities[0];
                        abilityBDropdown.value = characterLoadouts[i].abilities[1];
                        abilityCDropdown.value = characterLoadouts[i].abilities[2];
                        abilityDDropdown.value = characterLoadouts[i].abilities[3];
                        movementField.text = characterLoadouts[i].movementRange.ToString();
                        hpField.text = characterLoadouts[i].healthPoints.ToString();
                    }
                }
            }
                      
            switchingCharacter = false;
        }
        
        /// <summary>
        /// Copies the slot dropdowns and the movement and HP fields into every loadout that matches
        /// the selected character. When given a slot index from 0 to 3 (A to D), it then shows that
        /// slot's ability in loadoutDescText. The default of -99 means save only, with no change to
        /// the description.
        /// </summary>
        public void SetCharacterLoadout(int _dropdownIndex = -99)
        {

            if (switchingCharacter == false)
            {
                var movement = 0;
                var hp = 0;
                // Movement or HP text that can't be parsed is saved as 0.
                int.TryParse(movementField.text, out movement);
                int.TryParse(hpField.text, out hp);
                for (int i = 0; i < characterLoadouts.Count; i++)
                {
            
                    if (characterSelectionDropdown.value == (int)characterLoadouts[i].characterSelection)
                    {
                        // A new four-entry array replaces the old one, so a loadout loaded with a
                        // different length ends up with exactly four slots.
                        characterLoadouts[i].abilities = new int[4];
                        characterLoadouts[i].abilities[0] = abilityADropdown.value;
                        characterLoadouts[i].abilities[1] = abilityBDropdown.value;
                        characterLoadouts[i].abilities[2] = abilityCDropdown.value;
                        characterLoadouts[i].abilities[3] = abilityDDropdown.value;
                        characterLoadouts[i].movementRange = movement;
                        characterLoadouts[i].healthPoints = hp;
                    }
                }
            
                //setting attack description
                if (abilitiesList.Count > 0 && _dropdownIndex != -99)
                {
                    // r turns the slot's option index into an abilitiesList index by dropping the
                    // Unassigned offset; for example, option 3 gives r = 2 and Unassigned gives
                    // -1. An index outside 0 to 3 leaves r at 0, which describes the first
                    // ability.
                    var r = 0;
                    //find return value
                    if (_dropdownIndex == 0)
                        r = abilityADropdown.value - 1;
                    else if (_dropdownIndex == 1)
                        r = abilityBDropdown.value - 1;
                    else if (_dropdownIndex == 2)
                        r = abilityCDropdown.value - 1;
                    else if (_dropdownIndex == 3)
                        r = abilityDDropdown.value - 1;

                    if (r >= 0)
                    {
                        // Placeholder {9} is the AOE value, which is the last argument although it
                        // appears fourth in the text. Any new field must keep the placeholder
                        // numbers and the argument order in step.
                        loadoutDescText.text = string.Format
                        ("{0} \n{1} \n Type: {2} \n Range: {3} \n AOE: {9} \n Affects Characters of Type: {4} \n Duration: {5}, \n ValA: {6}, \n ValB: {7}, \n ValC: {8}", 
                            abilitiesList[r].abilityName, abilitiesList[r].description, abilitiesList[r].abilityType.ToString(), abilitiesList[r].range,
                            abilitiesList[r].targetType.ToString(), abilitiesList[r].abilityDuration, abilitiesList[r].affectValA,
                            abilitiesList[r].affectValB, abilitiesList[r].affectValC, abilitiesList[r].abilityAoe);
                    }
                    else
                    {
                        // Shown when the chosen slot is Unassigned, that is, when r is -1.
                        loadoutDescText.text = "No ability assigned - and that's ok, sometimes";
                    }
                }
            }
        }
        
    }
}
