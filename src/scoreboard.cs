/*
 * Once devam is set, fills this object with one row per entry under the dsnapshot node named h,
 * highest score first, each row showing "uid:score"; error is shown only when no row was made.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Database;

public class scoreboard : MonoBehaviour
{
    public bool devam;
    public string h;
    public DataSnapshot dsnapshot;
    public GameObject row, error;
    public string[] elementnames =
    {
        "Hydrogen", "Helium", "Lithium", "Beryllium", "Boron", "Carbon", "Nitrogen", "Oxygen", "Fluorine",
        "Neon", "Sodium", "Magnesium", "Aluminium", "Silicon", "Phosphorus", "Sulfur", "Chlorine", "Argon",
        "Potassium", "Calcium", "Scandium", "Titanium", "Vanadium", "Chromium", "Manganese", "Iron", "Cobalt",
        "Nickel", "Copper", "Zinc", "Gallium", "Germanium", "Arsenic", "Selenium", "Bromine", "Krypton",
        "Rubidium", "Strontium", "Yttrium", "Zirconium", "Niobium", "Molybdenum", "Technetium", "Ruthenium",
        "Rhodium", "Palladium", "Silver", "Cadmium", "Indium", "Tin", "Antimony", "Tellurium", "Iodine",
        "Xenon", "Caesium", "Barium", "Lanthanum", "Cerium", "Praseodymium", "Neodymium", "Promethium",
        "Samarium", "Europium", "Gadolinium", "Terbium", "Dysprosium", "Holmium", "Erbium", "Thulium",
        "Ytterbium", "Lutetium", "Hafnium", "Tantalum", "Tungsten", "Rhenium", "Osmium", "Iridium", "Platinum",
        "Gold", "Mercury", "Thallium", "Lead", "Bismuth", "Polonium", "Astatine", "Radon", "Francium",
        "Radium", "Actinium", "Thorium", "Protactinium", "Uranium", "Neptunium", "Plutonium", "Americium",
        "Curium", "Berkelium", "Californium", "Einsteinium", "Fermium", "Mendelevium", "Nobelium",
        "Lawrencium", "Rutherfordium", "Dubnium", "Seaborgium", "Bohrium", "Hassium", "Meitnerium",
        "Darmstadtium", "Roentgenium", "Copernicium", "Nihonium", "Flerovium", "Moscovium", "Livermorium",
        "Tennessine", "Oganesson"
    };

    // Update is called once per frame
    void Update()
    {
        // The childCount test makes the list build only once: while rows exist, each frame does
        // nothing, but an empty result retries every frame with error showing.
        if (devam && transform.childCount == 0)
        {
            // Scores are compared as 64-bit integers, so 100 ranks above 90 rather than after it
            // as text would; a missing score converts to 0.
            foreach (DataSnapshot data in dsnapshot.Child(h).Children.OrderByDescending(x => System.Convert.ToInt64(x.Child("score").Value)))
            {
                GameObject satir = Instantiate(row);
                // Setting parent this way keeps the row's world position, not its local one.
                satir.transform.parent = transform;
                satir.GetComponent<Text>().text = data.Child("uid").Value + ":" + data.Child("score").Value;
            }
            // A missing h node gives a snapshot with no children, so this case also shows error.
            error.SetActive(transform.childCount == 0);
        }
    }
}
