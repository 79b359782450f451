/*
 * Holds a nation's name and code as a value type, with a display string that combines them as
 * "Name (Code)" or is empty when the code is empty.
 */
namespace WelviTro.FsFsdb
{
  struct Nation
  {
    private string _code;
    private string _name;

    internal string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    public string Code
    {
      get { return _code; }
      set { _code = value; }
    }

    public string Name_and_code
    {
      get
      {
        if (_code == "")
        {
          return "";
        }
        return _name + " (" + _code + ")";
      }
    }

    internal Nation(string name, string code)
    {
      _name = name;
      _code = code;
    }
  }
}
