/*
 * Entity Framework ObjectContext model for a bookstore: Book, Author and User entities joined by
 * two many-to-many associations, AuthorBook between authors and books and UserBook between users
 * and books, which these assembly attributes declare. The bookstoreContainer context hands out one
 * cached ObjectSet per entity set and adds new entities through named sets, and every constructor
 * turns on lazy loading. Each entity setter calls its partial Changing hook, reports the change to
 * the tracker, stores the validated value, reports completion and calls the Changed hook, in that
 * order. Navigation properties reach the associations through the relationship manager by
 * association and role names that must match these attributes.
 */
[assembly: System.Data.Objects.DataClasses.EdmSchemaAttribute()]
[assembly: System.Data.Objects.DataClasses.EdmRelationshipAttribute("bookstore", "AuthorBook", "Author", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(bookstore.Data.Author), "Book", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(bookstore.Data.Book))]
[assembly: System.Data.Objects.DataClasses.EdmRelationshipAttribute("bookstore", "UserBook", "User", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(bookstore.Data.User), "Book", System.Data.Metadata.Edm.RelationshipMultiplicity.Many, typeof(bookstore.Data.Book))]

namespace bookstore.Data
{
    using System;
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    #region Contexts
    ///<summary>
    /// No Metadata Documentation available.
    ///</summary>
    public partial class bookstoreContainer : ObjectContext
    {
        #region Constructors
    
        /// <summary>
        /// Initializes a new bookstoreContainer object using the connection string found in the 'bookstoreContainer' section of the application configuration file.
        /// </summary>
        public bookstoreContainer() : base("name=bookstoreContainer", "bookstoreContainer")
        {
            // With lazy loading on, reading a navigation collection such as Book.Authors on an
            // entity tracked by this context queries the store the first time it is touched; with
            // it off, that collection stays empty until it is loaded explicitly.
            this.ContextOptions.LazyLoadingEnabled = true;
            // Called after the options are set, so an implementation of the partial hook sees lazy
            // loading already enabled.
            OnContextCreated();
        }
    
        /// <summary>
        /// Initialize a new bookstoreContainer object.
        /// </summary>
        public bookstoreContainer(string connectionString) : base(connectionString, "bookstoreContainer")
        {
            // The string may be a full entity connection string or a "name=..." reference to a
            // configured one, as the parameterless constructor passes; the second base argument
            // names the entity container that the set names below are resolved in.
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
    
        /// <summary>
        /// Initialize a new bookstoreContainer object.
        /// </summary>
        public bookstoreContainer(EntityConnection connection) : base(connection, "bookstoreContainer")
        {
            // Same setup over a connection the caller built; the container name still has to match
            // the one in the model.
            this.ContextOptions.LazyLoadingEnabled = true;
            OnContextCreated();
        }
        #endregion
    
        #region Partial Methods
    
        /// <summary>
        /// Partial method declared without a body: another part of this partial class may implement
        /// it, and because it returns void, the declaration and every call to it are dropped by the
        /// compiler when none does.
        /// </summary>
        partial void OnContextCreated();
    
        #endregion
    
        #region ObjectSet Properties
    
        /// <summary>
        /// Cache for BookSet; null until the first read, then reused, so every caller of BookSet on
        /// this context gets the same ObjectSet instance.
        /// </summary>
        private ObjectSet<Book> _BookSet;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Book> BookSet
        {
            get
            {
                if ((_BookSet == null))
                {
                    // The string must equal the entity set name in the model; a wrong name fails
                    // here on the first access to BookSet, not when the context is constructed.
                    _BookSet = CreateObjectSet<Book>("BookSet");
                }
                return _BookSet;
            }
        }
        
        /// <summary>
        /// Same lazy cache as _BookSet, holding the author set once it is first read.
        /// </summary>
        private ObjectSet<Author> _AuthorSet;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Author> AuthorSet
        {
            get
            {
                if ((_AuthorSet == null))
                {
                    // Built on the first read of AuthorSet with the model's set name; later reads
                    // return this instance.
                    _AuthorSet = CreateObjectSet<Author>("AuthorSet");
                }
                return _AuthorSet;
            }
        }
        
        /// <summary>
        /// Lazy cache for the user set, filled on the first read of UserSet.
        /// </summary>
        private ObjectSet<User> _UserSet;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<User> UserSet
        {
            get
            {
                if ((_UserSet == null))
                {
                    _UserSet = CreateObjectSet<User>("UserSet");
                }
                return _UserSet;
            }
        }

        #endregion



        #region AddTo Methods
    
        /// <summary>
        /// Deprecated Method for adding a new object to the BookSet EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToBookSet(Book book)
        {
            // AddObject puts the book into the Added state under the BookSet entity set, together
            // with detached entities reachable through its navigation collections; nothing reaches
            // the database until SaveChanges runs.
            base.AddObject("BookSet", book);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the AuthorSet EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToAuthorSet(Author author)
        {
            // Same as AddToBookSet, but it targets the AuthorSet entity set, so the string must
            // match that set's name.
            base.AddObject("AuthorSet", author);
        }
    
        /// <summary>
        /// Deprecated Method for adding a new object to the UserSet EntitySet. Consider using the .Add method of the associated ObjectSet&lt;T&gt; property instead.
        /// </summary>
        public void AddToUserSet(User user)
        {
            // Adds a user to the UserSet entity set in the Added state; it is stored on the next
            // SaveChanges.
            base.AddObject("UserSet", user);
        }

        #endregion
    }

    #endregion
    
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="bookstore", Name="Author")]
    [DataContractAttribute(IsReference=true)]
    public partial class Author : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Author object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="firstName">Initial value of the FirstName property.</param>
        /// <param name="lastName">Initial value of the LastName property.</param>
        public static Author CreateAuthor(global::System.Int32 id, global::System.String firstName, global::System.String lastName)
        {
            // Builds a detached Author filled with the three non-nullable values; the caller still
            // has to add it to a context before it can be saved.
            Author author = new Author();
            // Assigned through the property, so the Id setter's equality guard applies:
            // CreateAuthor(0, ...) leaves Id at its default 0 and raises no change events.
            author.Id = id;
            // A null firstName or lastName throws inside the setter, so no half-built Author is
            // ever returned.
            author.FirstName = firstName;
            author.LastName = lastName;
            return author;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Backing field for the entity key; it holds 0 until a different value is assigned.
        /// </summary>
        private global::System.Int32 _Id;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Guard that skips the whole notify-and-store sequence when the value is
                // unchanged; in this file only the key setters have it, and the other setters
                // report even a same-value assignment.
                if (_Id != value)
                {
                    // The hook runs first and sees the new value while _Id still holds the old
                    // one.
                    OnIdChanging(value);
                    // This must come before the write so the change tracker can capture the
                    // original value; ReportPropertyChanged after the write then records the
                    // property as changed.
                    ReportPropertyChanging("Id");
                    // The int overload of SetValidValue hands the value back unchanged, so the key
                    // gets no range check here.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Optional partial hooks around an Id change; if no part of the class implements them,
        /// both calls in the setter compile away.
        /// </summary>
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
        
        private global::System.String _FirstName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                // There is no equality guard, so assigning the current first name again still runs
                // both hooks and both change reports.
                OnFirstNameChanging(value);
                ReportPropertyChanging("FirstName");
                // The false argument marks the column as non-nullable: a null value throws a
                // ConstraintException here, after OnFirstNameChanging and ReportPropertyChanging
                // have already run, and _FirstName keeps its old value. An empty string is
                // accepted.
                _FirstName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("FirstName");
                OnFirstNameChanged();
            }
        }
        partial void OnFirstNameChanging(global::System.String value);
        partial void OnFirstNameChanged();
        
        private global::System.String _LastName;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                OnLastNameChanging(value);
                ReportPropertyChanging("LastName");
                // Same null rule as FirstName: setting LastName to null throws here and leaves the
                // previous value in place.
                _LastName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LastName");
                OnLastNameChanged();
            }
        }
        partial void OnLastNameChanging(global::System.String value);
        partial void OnLastNameChanged();


        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("bookstore", "AuthorBook", "Book")]
        public EntityCollection<Book> Books
        {
            get
            {
                // Returns this author's collection for the Book role of AuthorBook; the
                // association and role strings must match the assembly attribute. Adding a book
                // here also makes this author appear in that book's Authors, because both ends
                // share one relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Book>("bookstore.AuthorBook", "Book");
            }
            set
            {
                // A null assignment is silently ignored; a non-null collection is installed as
                // this end of AuthorBook, and this setter is what lets the property be a
                // read-write data member for DataContractSerializer.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Book>("bookstore.AuthorBook", "Book", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="bookstore", Name="Book")]
    [DataContractAttribute(IsReference=true)]
    public partial class Book : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Book object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="title">Initial value of the Title property.</param>
        /// <param name="price">Initial value of the Price property.</param>
        public static Book CreateBook(global::System.Int32 id, global::System.String title, global::System.Double price)
        {
            // Builds a detached Book from the required title and price; its Authors and Users
            // collections start empty.
            Book book = new Book();
            book.Id = id;
            // A null title throws in the Title setter before Price is assigned.
            book.Title = title;
            book.Price = price;
            return book;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Key backing field; it is 0 until a different id is assigned.
        /// </summary>
        private global::System.Int32 _Id;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Same guard as Author.Id: only a different value triggers the change reports.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
        
        private global::System.String _Title;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Title
        {
            get
            {
                return _Title;
            }
            set
            {
                OnTitleChanging(value);
                ReportPropertyChanging("Title");
                // Non-nullable string: null throws a ConstraintException here, while an empty
                // string is stored as given.
                _Title = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Title");
                OnTitleChanged();
            }
        }
        partial void OnTitleChanging(global::System.String value);
        partial void OnTitleChanged();
        
        /// <summary>
        /// Price is a plain non-nullable double; BookWithAuthors.price widens it to double? when a
        /// query projects it.
        /// </summary>
        private global::System.Double _Price;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Double Price
        {
            get
            {
                return _Price;
            }
            set
            {
                // No equality guard and no range check: zero, negative or NaN prices pass straight
                // through to the field and are reported as changes.
                OnPriceChanging(value);
                ReportPropertyChanging("Price");
                _Price = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Price");
                OnPriceChanged();
            }
        }
        partial void OnPriceChanging(global::System.Double value);
        partial void OnPriceChanged();


        #endregion
        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("bookstore", "AuthorBook", "Author")]
        public EntityCollection<Author> Authors
        {
            get
            {
                // The Author end of AuthorBook seen from the book; AddBook in the SOAP service
                // adds to this collection, and the same link then appears in that author's Books.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Author>("bookstore.AuthorBook", "Author");
            }
            set
            {
                // Null is ignored here, as in Author.Books.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Author>("bookstore.AuthorBook", "Author", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("bookstore", "UserBook", "User")]
        public EntityCollection<User> Users
        {
            get
            {
                // The User end of UserBook; the REST buyBook adds to this collection while the
                // SOAP BuyBook adds to User.Books, and both create the same association link.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<User>("bookstore.UserBook", "User");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<User>("bookstore.UserBook", "User", value);
                }
            }
        }

        #endregion

    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="bookstore", Name="User")]
    [DataContractAttribute(IsReference=true)]
    public partial class User : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new User object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="username">Initial value of the Username property.</param>
        public static User CreateUser(global::System.Int32 id, global::System.String username)
        {
            // Builds a detached User holding only the required username; its Books collection
            // starts empty.
            User user = new User();
            user.Id = id;
            user.Username = username;
            return user;
        }
        #endregion
        #region Primitive Properties
    
        private global::System.Int32 _Id;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only a different id passes this guard and reaches the change reports.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
        
        private global::System.String _Username;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Username
        {
            get
            {
                return _Username;
            }
            set
            {
                OnUsernameChanging(value);
                ReportPropertyChanging("Username");
                // A null username throws a ConstraintException here; the setter does not compare
                // the value with other users.
                _Username = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Username");
                OnUsernameChanged();
            }
        }
        partial void OnUsernameChanging(global::System.String value);
        partial void OnUsernameChanged();


        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("bookstore", "UserBook", "Book")]
        public EntityCollection<Book> Books
        {
            get
            {
                // The Book end of UserBook from the user side; the SOAP BuyBook adds purchased
                // books here.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Book>("bookstore.UserBook", "Book");
            }
            set
            {
                // Null is ignored; a non-null collection becomes this user's UserBook end.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Book>("bookstore.UserBook", "Book", value);
                }
            }
        }

        #endregion

    }
    #endregion
}
