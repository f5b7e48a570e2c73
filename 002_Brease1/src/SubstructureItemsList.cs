/*
 * A List of SubstructureItem that passes both constructors through to List, plus a Swap that
 * exchanges two entries of whichever list it is given.
 */
using System.Collections.Generic;

namespace Brease1
{
  public class SubstructureItemsList: List<SubstructureItem>
  {
    public SubstructureItemsList() : base()  {}
    public SubstructureItemsList(IEnumerable<SubstructureItem> collection): base(collection) {}

    internal void Swap(SubstructureItemsList list, int indexA, int indexB)
    {
      SubstructureItem tmp = list[indexA];
      list[indexA] = list[indexB];
      list[indexB] = tmp;
    }
  }
}
