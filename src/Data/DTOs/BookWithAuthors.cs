/*
 * Flat row pairing a book's id, title and price with one author's name.
 */
namespace bookstore.Data.DTOs
{
    public class BookWithAuthors
    {
        public int id { get; set; }
        public string title { get; set; }
        public double? price { get; set; }
        public string author { get; set; }
    }
}
