-- PostgreSQL schema of the bookstore model (bookstore.ssdl), with a few authors and users.
CREATE TABLE "BookSet" ("Id" serial PRIMARY KEY, "Title" text NOT NULL, "Price" float8 NOT NULL);
CREATE TABLE "AuthorSet" ("Id" serial PRIMARY KEY, "FirstName" text NOT NULL, "LastName" text NOT NULL);
CREATE TABLE "UserSet" ("Id" serial PRIMARY KEY, "Username" text NOT NULL);
CREATE TABLE "AuthorBook" ("Authors_Id" int4 NOT NULL REFERENCES "AuthorSet", "Books_Id" int4 NOT NULL REFERENCES "BookSet",
  PRIMARY KEY ("Authors_Id", "Books_Id"));
CREATE TABLE "UserBook" ("Users_Id" int4 NOT NULL REFERENCES "UserSet", "Books_Id" int4 NOT NULL REFERENCES "BookSet",
  PRIMARY KEY ("Users_Id", "Books_Id"));
INSERT INTO "AuthorSet" ("FirstName", "LastName") VALUES ('Victor', 'Hugo'), ('Albert', 'Camus'), ('Emile', 'Zola');
INSERT INTO "UserSet" ("Username") VALUES ('alice'), ('bob');
